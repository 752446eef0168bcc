/*
 * Data-contract enums used to describe a database dictionary: relationship cardinality, column
 * types, key generation kinds and database providers.
 */
using System;
using System.Runtime.Serialization;

namespace org.iringtools.library
{
  [DataContract(Namespace = "http://oblanex.org/iringtools/library")]
  public enum Cardinality
  {
    [EnumMember]
    OneToMany,
    [EnumMember]
    ManyToOne,
    [EnumMember]
    OneToOne,
    [EnumMember]
    ManyToMany
  }

  [DataContract(Namespace = "http://oblanex.org/iringtools/library")]
  public enum ColumnType
  {
    [EnumMember]
    Boolean,
    [EnumMember]
    Byte,
    [EnumMember]
    Char,
    [EnumMember]
    DateTime,
    [EnumMember]
    Double,
    [EnumMember]
    Int16,
    [EnumMember]
    Int32,
    [EnumMember]
    Int64,
    [EnumMember]
    String,
    [EnumMember]
    TimeSpan
  }

  [DataContract(Namespace = "http://oblanex.org/iringtools/library")]
  public enum KeyType
  {
    /// <summary>
    /// Without EnumMember values, these lowercase names are the serialized names.
    /// </summary>
    [EnumMember]
    native,
    [EnumMember]
    identity,
    [EnumMember]
    sequence,
    [EnumMember]
    foreign
  }

  /// <summary>
  /// AdapterService maps only MSSQL, MySQL and Oracle to a driver and dialect.
  /// </summary>
  [DataContract(Namespace = "http://oblanex.org/iringtools/library")]
  public enum Provider
  {
    [EnumMember]
    MSSQL,
    [EnumMember]
    MySQL,
    [EnumMember]
    Oracle,
    [EnumMember]
    Postgres,
    [EnumMember]
    SqLite
  }
}
