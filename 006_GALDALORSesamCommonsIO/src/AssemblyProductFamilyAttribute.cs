using System;

namespace GALDALOR.Sesam.Commons.IO
{
  /// <summary>
  ///   Names the product family an assembly belongs to.
  /// </summary>
  [AttributeUsage(AttributeTargets.Assembly)]
  public sealed class AssemblyProductFamilyAttribute : Attribute
  {
    public AssemblyProductFamilyAttribute(string productFamily)
    {
      ProductFamily = productFamily;
    }

    public string ProductFamily { get; }
  }
}
