/*
 * Registers a database-backed data layer for each posted database dictionary and then reads entity
 * lists through it. PostDatabaseDictionary generates entity code from the dictionary and builds an
 * NHibernate Configuration from provider settings plus attribute mappings serialized from the
 * running assembly. It hands that Configuration to a DataLayerProvider and binds the provider in
 * the Ninject kernel under a generated name. GetList resolves the IDataLayer by that name, so it
 * works only for names that PostDatabaseDictionary returned from this same instance, which owns
 * the kernel and the counter.
 */
using System;
using System.IO;
using System.Reflection;
using System.Collections.Generic;

using Ninject;
using NHibernate;
using NInjectTest;
using NHibernate.Cfg;
using NHibernate.Mapping.Attributes;
using NHibernate.Tool.hbm2ddl;
using NHibernate.Driver;

using org.iringtools.utility;
using org.iringtools.library;

namespace IRINGAdapter
{
  public class AdapterService
  {
    /// <summary>
    /// Root folder for generated entity code and for the Repository subfolder where dictionaries
    /// are saved.
    /// </summary>
    private string appPath = @"C:\Development\VS08 Projects\IRINGAdapter\IRINGAdapter";
    private IKernel kernel;
    /// <summary>
    /// Incremented before use, so the first posted dictionary is named "app1".
    /// </summary>
    private int appCount = 0;
    
    public AdapterService()
    {
      kernel = new StandardKernel();
    }

    /// <summary>
    /// Returns NHibernate connection properties; the provider picks the driver and dialect, and a
    /// provider with no case below keeps the initial driver and dialect values.
    /// </summary>
    private Dictionary<string, string> NHibernateSettings(Provider provider, string connectionString)
    {
      string connectionProvider = "NHibernate.Connection.DriverConnectionProvider";
      string driverClass = string.Empty;
      string proxyFactoryFactory = "NHibernate.ByteCode.Castle.ProxyFactoryFactory, NHibernate.ByteCode.Castle";
      string dialect = string.Empty;
      string showSQL = "false";

      switch(provider)
      {
        case Provider.MySQL:
          driverClass = "NHibernate.Driver.MySqlDataDriver";
          dialect = "NHibernate.Dialect.MySQL5Dialect";
          break;
        case Provider.MSSQL:
          driverClass = "NHibernate.Driver.SqlClientDriver";
          dialect = "NHibernate.Dialect.MsSql2008Dialect";
          break;
        case Provider.Oracle:
          driverClass = "NHibernate.Driver.OracleClientDriver";
          dialect = "NHibernate.Dialect.Oracle10gDialect";
          break;
      }
            
      // Fill Config Parameters
      Dictionary<string, string> configParameters = new Dictionary<string,string>();

      configParameters.Add("connection.provider", connectionProvider);
      configParameters.Add("connection.driver_class", driverClass);
      configParameters.Add("connection.connection_string", connectionString);
      configParameters.Add("proxyfactory.factory_class", proxyFactoryFactory);
      configParameters.Add("dialect", dialect);
      configParameters.Add("show_sql", showSQL);

      return configParameters;
    }

    public string PostDatabaseDictionary(DatabaseDictionary dbDictionary)
    {
      try
      {
        EntityGenerator entityGenerator = new EntityGenerator();

        entityGenerator.Generate(dbDictionary, "v3.5",
          "org.oblanex.iringtools.test", null, appPath);

        Configuration config = new Configuration();
        Dictionary<string, string> properties = NHibernateSettings(dbDictionary.provider, dbDictionary.connectionString);

        foreach (KeyValuePair<string, string> property in properties)
        {
          config.Properties.Add(property);
        }

        // Builds hbm mapping XML from the NHibernate.Mapping.Attributes on classes in the
        // executing assembly, such as ComplexNumber, and also writes a copy of it to a file.
        MemoryStream ms = HbmSerializer.Default.Serialize(Assembly.GetExecutingAssembly());
        Utility.WriteStream(ms, @"c:\temp\test2.xml");

        // The configuration reads the mappings here, so the stream is closed only after this call.
        config.AddInputStream(ms);
        ms.Close();

        DataLayerProvider dataLayerProvider = new DataLayerProvider();
        dataLayerProvider.Configuration = config;

        // With appCount at 0 the prefix increment makes it 1, giving "app1".
        string appName = "app" + ++appCount;
        // The name ties this binding to the provider holding this configuration, so GetList can
        // select it by appName.
        kernel.Bind<IDataLayer>().ToProvider(dataLayerProvider).InRequestScope().Named(appName);

        // Saves the dictionary as Repository\app1.xml for the first application.
        Utility.Write<DatabaseDictionary>(dbDictionary, string.Format(appPath + @"\Repository\{0}.xml", appName), true);
        return appName;
      }
      catch (Exception ex)
      {
        throw ex;
      }
    }

    public List<T> GetList<T>(string appName)
    {
      try 
      {
        // Resolution goes through the named binding, so the instance comes from the
        // DataLayerProvider set up in PostDatabaseDictionary.
        IDataLayer dataLayer = kernel.Get<IDataLayer>(appName);
        return dataLayer.GetList<T>();
      }
      catch (Exception ex)
      {
        throw ex;
      }
    }
  }
}
