/*
 * Ninject provider that makes a new DataLayer from the Configuration set by AdapterService,
 * returning null until one is set.
 */
using System;
using Ninject;
using Ninject.Activation;
using NHibernate.Cfg;

namespace NInjectTest
{
  public class DataLayerProvider : IProvider
  {
    public Configuration Configuration { get; set; }

    public object Create(IContext context)
    {
      return Configuration != null ? new DataLayer(Configuration) : null;
    }

    public Type Type
    {
      get { return typeof(DataLayer); }
    }
  }
}
