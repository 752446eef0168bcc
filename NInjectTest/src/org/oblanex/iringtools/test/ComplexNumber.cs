/*
 * An NHibernate entity with a two-part composite key; its attributes feed the mapping that
 * AdapterService serializes from the assembly.
 */
using System;

using NHibernate.Mapping.Attributes;

namespace org.oblanex.iringtools.test
{
  [Serializable]
  public class ComplexNumberId
  {
    public double Real { get; set; }
    public double Imaginary { get; set; }

    /// <summary>
    /// Ids are equal when both parts match, as NHibernate needs for composite keys.
    /// </summary>
    public override bool Equals(Object obj)
    {
      bool equals = false;

      if (obj != null)
      {
        equals = (this.Real == ((ComplexNumberId)obj).Real && this.Imaginary == ((ComplexNumberId)obj).Imaginary);
      }

      return equals;
    }

    public override int GetHashCode()
    {
      // Equal ids give equal sums, so the hash agrees with Equals; (1,2) and (2,1) share a hash
      // but are not equal.
      return Real.GetHashCode() + Imaginary.GetHashCode();
    }
  }

  [Class(Name = "org.oblanex.iringtools.test.ComplexNumber, IRINGAdapter", Table = "complexNumbers", Lazy = true)]
  public class ComplexNumber
  {
    /// <summary>
    /// The key property order sets realPart before imaginaryPart in the composite key.
    /// </summary>
    [CompositeId(Name = "Id", Class = "org.oblanex.iringtools.test.ComplexNumberId, IRINGAdapter")]
    [KeyProperty(1, Name = "Real", Column = "realPart")]
    [KeyProperty(2, Name = "Imaginary", Column = "imaginaryPart")]
    public virtual ComplexNumberId Id { get; set; }

    [Property(Name = "Unit", Column = "imaginaryUnit")]
    public virtual char Unit { get; set; }
  }
}
