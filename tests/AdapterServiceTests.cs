/*
 * Tests AdapterService against a live MySQL database. One test checks that posted dictionaries get
 * numbered app names and write files under a fixed app folder. The other inserts rows and reads
 * them back through GetList. The ConnectionString field and the Dictionary helper are shared with
 * the other test classes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using IRINGAdapter;
using MySql.Data.MySqlClient;
using org.iringtools.library;
using org.oblanex.iringtools.test;
using Xunit;

// DataLayer's session is static and shared, so the tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
  public class AdapterServiceTests
  {
    // The one setting for the database; its default is the one that NInjectTest/database.sh makes.
    public static readonly string ConnectionString = Environment.GetEnvironmentVariable("IRING_CONNECTION_STRING")
      ?? "Server=localhost;Database=iring;User Id=iring;Password=iring";

    /// <summary>
    /// This is the folder where the service's writes are looked for: Repository\appN.xml and
    /// Model.cs.
    /// </summary>
    private const string AppPath = @"C:\Development\VS08 Projects\IRINGAdapter\IRINGAdapter";

    public static DatabaseDictionary Dictionary(params Table[] tables)
    {
      return new DatabaseDictionary { provider = Provider.MySQL, connectionString = ConnectionString, tables = tables.ToList() };
    }

    [Fact]
    public void PostDatabaseDictionaryStoresEachDictionaryUnderTheNextName()
    {
      // The files are deleted first so that the checks below see only files written in this run.
      // File.Delete does not throw when the file is missing.
      File.Delete(AppPath + @"\Repository\app2.xml");
      File.Delete(AppPath + @"\Model.cs");
      AdapterService service = new AdapterService();

      // A new service is expected to name its first dictionary app1 and its second app2.
      Assert.Equal("app1", service.PostDatabaseDictionary(Dictionary()));
      Assert.Equal("app2", service.PostDatabaseDictionary(Dictionary()));
      Assert.Contains(ConnectionString, File.ReadAllText(AppPath + @"\Repository\app2.xml"));
      Assert.True(File.Exists(AppPath + @"\Model.cs"));
    }

    [Fact]
    public void GetListReturnsTheRowsOfTheAppPostedUnderThatName()
    {
      // A random real part marks this run's rows, so rows left by earlier runs are filtered out
      // below. Next never returns a negative number.
      double real = new Random().Next();
      using (MySqlConnection connection = new MySqlConnection(ConnectionString))
      {
        connection.Open();
        foreach (double imaginary in new[] { 1.5, 2.5 })
        {
          // The VALUES are positional: real, imaginary, unit, in the table's column order.
          MySqlCommand insert = new MySqlCommand("INSERT INTO complexNumbers VALUES (@real, @imaginary, @unit)", connection);
          insert.Parameters.AddWithValue("@real", real);
          insert.Parameters.AddWithValue("@imaginary", imaginary);
          insert.Parameters.AddWithValue("@unit", "j");
          insert.ExecuteNonQuery();
        }
      }
      AdapterService service = new AdapterService();

      List<ComplexNumber> numbers = service.GetList<ComplexNumber>(service.PostDatabaseDictionary(Dictionary()));

      // The rows with this run's real part and unit j should have imaginary parts 1.5 and 2.5 once
      // sorted.
      Assert.Equal(new[] { 1.5, 2.5 }, numbers.Where(n => n.Id.Real == real && n.Unit == 'j').Select(n => n.Id.Imaginary).OrderBy(i => i));
      // This service posted only one dictionary, app1, so app2 is unknown and resolving it throws.
      Assert.ThrowsAny<InvalidOperationException>(() => service.GetList<ComplexNumber>("app2"));
    }
  }
}
