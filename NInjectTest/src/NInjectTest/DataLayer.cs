/*
 * Implements IDataLayer over one NHibernate session held in a static field. Each constructor call
 * with a configuration builds a new factory, opens a new session and closes the previous session
 * and its factory. All reads and writes then go through that session.
 */
using System;
using NHibernate;
using NHibernate.Cfg;
using NHibernate.Engine;
using System.Linq;
using System.Collections.Generic;

namespace NInjectTest
{
  public class DataLayer : IDataLayer
  {
    /// <summary>
    /// This is shared by all instances, so every DataLayer uses the session opened by the most
    /// recent constructor; the session it replaces is closed with its factory.
    /// </summary>
    private static ISession session;

    /// <summary>
    /// A null configuration leaves the shared session untouched; the new factory is built before
    /// the old session is closed.
    /// </summary>
    public DataLayer(Configuration config)
    {
      if (config != null)
      {
        ISessionFactory sessionFactory = config.BuildSessionFactory();
        if (session != null)
        {
          session.Close();
          session.SessionFactory.Close();
        }
        session = sessionFactory.OpenSession();
      }
    }

    public T Get<T, R>(R identifier) 
    {
      try
      {
        // Load may return an uninitialized proxy without querying the database.
        return session.Load<T>(identifier);
      }
      catch (Exception ex)
      {
        throw ex;
      }
    }

    public List<T> GetList<T>() 
    {
      try 
      {
        // Builds HQL from the unqualified class name, e.g. "from ComplexNumber".
        IQuery query = session.CreateQuery("from " + typeof(T).Name);
        return query.List<T>().ToList<T>() ;
      }
      catch (Exception ex)
      {
        throw ex;
      }
    }

    public void Post<T>(T graph)
    {
      if (graph == null)
        return;

      try 
      {
        using ITransaction transaction = session.BeginTransaction();

        // Transient objects are inserted with Save; persistent ones are updated.
        if (ForeignKeys.IsTransientSlow(typeof(T).FullName, graph, session.GetSessionImplementation()))
        {
          session.Save(graph);
        }
        else
        {
          session.Update(graph);
        }

        transaction.Commit();
      }
      catch (Exception ex)
      {
        throw ex;
      }
    }

    public void PostList<T>(List<T> graphs)
    {
      if (graphs == null)
        return;

      try
      {
        using ITransaction transaction = session.BeginTransaction();

        // All graphs share one transaction, committed only after the loop, so a failure partway
        // leaves none committed.
        foreach (T graph in graphs)
        {
          if (ForeignKeys.IsTransientSlow(typeof(T).FullName, graph, session.GetSessionImplementation()))
          {
            session.Save(graph);
          }
          else
          {
            session.Update(graph);
          }
        }

        transaction.Commit();
      }
      catch (Exception ex)
      {
        throw ex;
      }
    }
  }
}
