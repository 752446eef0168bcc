/*
 * Generic read and write operations that DataLayer implements over an NHibernate session.
 */
using System.Collections.Generic;
using NHibernate;
using NHibernate.Cfg;

namespace NInjectTest
{
  public interface IDataLayer
  {
    T Get<T, R>(R identifier);
    List<T> GetList<T>();
    void Post<T>(T graph);
    void PostList<T>(List<T> graphs);
  }
}
