/*
 * Maps three persistent types to the customers, orders and persons tables through NHibernate
 * mapping attributes. A Person and its Customer share one primary key, and each Customer holds a
 * set of Orders joined on the custId column. The classes are lazy, so their members stay virtual
 * for NHibernate's proxies.
 */
namespace org.oblanex.iringtools.test
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.Xml.Serialization;

  [NHibernate.Mapping.Attributes.ClassAttribute(Name = "org.oblanex.iringtools.test.Customer, IRINGAdapter", Table = "customers", Lazy = true)]
  public class Customer
  {
    [NHibernate.Mapping.Attributes.PropertyAttribute(Name = "Login", Column = "login")]
    public virtual System.String Login { get; set; }
    
    /// <summary>
    /// The foreign generator copies the Customer's key from its Person's key at insert, so Person
    /// must be set before saving; the numbers 0, 1 and 2 order the generated mapping elements.
    /// </summary>
    [NHibernate.Mapping.Attributes.IdAttribute(0, Name = "Id", Column = "customerId")]
    [NHibernate.Mapping.Attributes.GeneratorAttribute(1, Class = "foreign")]
    [NHibernate.Mapping.Attributes.ParamAttribute(2, Name = "property", Content = "Person")]
    public virtual int Id { get; set; }
    
    /// <summary>
    /// Constrained ties customers.customerId to an existing persons row.
    /// </summary>
    [NHibernate.Mapping.Attributes.OneToOneAttribute(Name = "Person", Class = "org.oblanex.iringtools.test.Person, IRINGAdapter", Constrained = true)]
    public virtual Person Person { get; set; }
    
    /// <summary>
    /// Inverse means Order.Customer writes custId, so set it when adding an order;
    /// all-delete-orphan deletes orders with their customer or once removed from this set.
    /// </summary>
    [NHibernate.Mapping.Attributes.SetAttribute(0, Lazy = NHibernate.Mapping.Attributes.CollectionLazy.True, Inverse = true, Cascade = "all-delete-orphan")]
    [NHibernate.Mapping.Attributes.KeyAttribute(1, Column = "custId")]
    [NHibernate.Mapping.Attributes.OneToManyAttribute(2, Class = "org.oblanex.iringtools.test.Order, IRINGAdapter")]
    public virtual ISet<Order> OrderList { get; set; }
  }

  [NHibernate.Mapping.Attributes.ClassAttribute(Name = "org.oblanex.iringtools.test.Order, IRINGAdapter", Table = "orders", Lazy = true)]
  public class Order
  {
    [NHibernate.Mapping.Attributes.IdAttribute(0, Name = "Id", Column = "orderId")]
    [NHibernate.Mapping.Attributes.GeneratorAttribute(1, Class = "identity")]
    public virtual int Id { get; set; }
    
    [NHibernate.Mapping.Attributes.PropertyAttribute(Name = "Number", Column = "number")]
    public virtual int Number { get; set; }
    
    /// <summary>
    /// custId is also written through Customer below; Insert and Update false keep this copy
    /// read-only so the column is not mapped for writing twice.
    /// </summary>
    [NHibernate.Mapping.Attributes.PropertyAttribute(Name = "CustomerId", Column = "custId", Insert = false, Update = false)]
    public virtual int CustomerId { get; set; }
    
    [NHibernate.Mapping.Attributes.ManyToOneAttribute(Column = "custId")]
    public virtual Customer Customer { get; set; }
  }

  [NHibernate.Mapping.Attributes.ClassAttribute(Name = "org.oblanex.iringtools.test.Person, IRINGAdapter", Table = "persons", Lazy = true)]
  public class Person
  {
    [NHibernate.Mapping.Attributes.IdAttribute(0, Name = "Id", Column = "personId")]
    [NHibernate.Mapping.Attributes.GeneratorAttribute(1, Class = "identity")]
    public virtual int Id { get; set; }
    
    [NHibernate.Mapping.Attributes.PropertyAttribute(Name = "Name", Column = "name")]
    public virtual System.String Name { get; set; }
    
    /// <summary>
    /// Saving or updating a Person also saves its Customer.
    /// </summary>
    [NHibernate.Mapping.Attributes.OneToOneAttribute(Name = "Customer", Class = "org.oblanex.iringtools.test.Customer, IRINGAdapter", Cascade = "save-update")]
    public virtual Customer Customer { get; set; }
  }
}
