// A stand-in for the NHibernate.ByteCode.Castle assembly that AdapterService's settings name: it hands
// on to NHibernate 5's own proxy factory.
namespace NHibernate.ByteCode.Castle
{
  public class ProxyFactoryFactory : NHibernate.Bytecode.DefaultProxyFactoryFactory
  {
  }
}
