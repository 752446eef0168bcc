using System;
using System.Collections.Generic;

using IRINGAdapter;
using org.iringtools.library;
using org.oblanex.iringtools.test;

namespace Example
{
  /// <summary>
  /// Does a caller's part: posts a dictionary for the MySQL database whose connection string is the
  /// first argument, then prints the app name and the ComplexNumber rows that GetList returns.
  /// </summary>
  class Program
  {
    static void Main(string[] args)
    {
      AdapterService adapterService = new AdapterService();
      DatabaseDictionary dbDictionary = new DatabaseDictionary
      {
        provider = Provider.MySQL, connectionString = args[0], tables = new List<Table>()
      };

      string appName = adapterService.PostDatabaseDictionary(dbDictionary);
      Console.WriteLine(appName);
      foreach (ComplexNumber number in adapterService.GetList<ComplexNumber>(appName))
      {
        Console.WriteLine("{0} + {1}{2}", number.Id.Real, number.Id.Imaginary, number.Unit);
      }
    }
  }
}
