using System;

namespace GALDALOR.Sesam.Commons.IO
{
  /// <summary>
  ///   Names the home page of the product an assembly belongs to.
  /// </summary>
  [AttributeUsage(AttributeTargets.Assembly)]
  public sealed class AssemblyProductHomePageAttribute : Attribute
  {
    public AssemblyProductHomePageAttribute(string homePage)
    {
      HomePage = homePage;
    }

    public string HomePage { get; }
  }
}
