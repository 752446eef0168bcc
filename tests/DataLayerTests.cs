using System;
using System.Collections.Generic;
using System.Linq;
using IRINGAdapter;
using NInjectTest;
using org.oblanex.iringtools.test;
using Xunit;

namespace Tests
{
  public class DataLayerTests
  {
    private readonly AdapterService service = new AdapterService();
    private readonly string appName;

    public DataLayerTests()
    {
      appName = service.PostDatabaseDictionary(AdapterServiceTests.Dictionary());
    }

    // GetList resolves a new DataLayer, which opens the shared session anew; a DataLayer made
    // without a configuration then works in that session.
    private IDataLayer NewSession()
    {
      service.GetList<Person>(appName);
      return new DataLayer(null);
    }

    [Fact]
    public void PostInsertsANewEntityAndUpdatesALoadedOne()
    {
      ComplexNumberId id = new ComplexNumberId { Real = new Random().Next(), Imaginary = 7 };
      NewSession().Post(new ComplexNumber { Id = id, Unit = 'k' });

      IDataLayer dataLayer = NewSession();
      ComplexNumber loaded = dataLayer.Get<ComplexNumber, ComplexNumberId>(id);
      Assert.Equal('k', loaded.Unit);
      loaded.Unit = 'm';
      dataLayer.Post(loaded);

      Assert.Equal('m', NewSession().Get<ComplexNumber, ComplexNumberId>(id).Unit);

      // One that has a row is updated from a session that never loaded it; a new session closes
      // the one before, so a proxy from there no longer loads.
      NewSession().Post(new ComplexNumber { Id = id, Unit = 'n' });
      ComplexNumber unread = NewSession().Get<ComplexNumber, ComplexNumberId>(id);
      Assert.Equal('n', NewSession().Get<ComplexNumber, ComplexNumberId>(id).Unit);
      Assert.Throws<NHibernate.LazyInitializationException>(() => unread.Unit);
    }

    [Fact]
    public void PostListSavesAPersonWithItsCustomer()
    {
      Person person = new Person { Name = "Ada" };
      person.Customer = new Customer { Login = "ada" + new Random().Next(), Person = person };
      NewSession().PostList(new List<Person> { person });

      Assert.Contains(service.GetList<Customer>(appName), c => c.Login == person.Customer.Login && c.Id == person.Id);

      // A session that holds no Person updates one that has a row.
      service.GetList<ComplexNumber>(appName);
      new DataLayer(null).PostList(new List<Person> { new Person { Id = person.Id, Name = "Ada Lovelace" } });
      Assert.Equal("Ada Lovelace", service.GetList<Person>(appName).Single(p => p.Id == person.Id).Name);
    }
  }
}
