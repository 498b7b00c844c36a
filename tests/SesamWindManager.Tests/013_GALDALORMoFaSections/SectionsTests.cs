namespace SesamWindManager.Tests.MoFaSections
{
	using System;
	using System.Linq;
	using System.Reflection;
	using GALDALOR.MoFa.Sections;
	using Reflection.Marshalling.Core;
	using Xunit;

	public class SectionsTests
	{
		[Fact]
		public void EverySectionTypeKeepsItsDimensionsAndPropertyChanges()
		{
			var sections = new (Section Section, double[] Dimensions)[]
			{
				(new SectionPipe(2.0, 0.05), new[] { 2.0, 0.05 }),
				(new SectionBar(0.3, 0.2), new[] { 0.2, 0.3 }),
				(new SectionBox(0.5, 0.4, 0.02, 0.03, 0.04), new[] { 0.4, 0.5, 0.02, 0.03, 0.04 }),
				(new SectionBox(0.5, 0.4, 0.02, 0.03), new[] { 0.4, 0.5, 0.02, 0.03, 0.03 }),
				(new SectionBoxedPlateGirder(1.0, 0.8, 0.02, 0.03, 0.04, 0.01), new[] { 1.0, 0.8, 0.02, 0.03, 0.04, 0.01 }),
				(new SectionChannel(0.3, 0.1, 0.01, 0.02, WebOrientation.Negative), new[] { 0.3, 0.1, 0.01, 0.02, 0.0 }),
				(new SectionChannel(0.3, 0.1, 0.01, 0.02, 0.005, WebOrientation.Positive), new[] { 0.3, 0.1, 0.01, 0.02, 0.005 }),
				(new SectionCone(0.06, 0.5), new[] { 0.06, 0.5 }),
				(new SectionDoubleWebPlateGirder(1.2, 0.9, 0.02, 0.5, 0.03, 0.01), new[] { 1.2, 0.9, 0.02, 0.5, 0.03, 0.01, 0.0 }),
				(new SectionDoubleWebPlateGirder(1.2, 0.9, 0.02, 0.5, 0.03, 0.01, 0.008), new[] { 1.2, 0.9, 0.02, 0.5, 0.03, 0.01, 0.008 }),
				(new SectionL(0.2, 0.1, 0.01, 0.012, WebOrientation.Negative), new[] { 0.2, 0.1, 0.01, 0.012 }),
				(new SectionIorH(0.6, 0.01, 0.3, 0.02, 0.25, 0.015, 0.005), new[] { 0.6, 0.01, 0.02, 0.015, 0.3, 0.25, 0.005 }),
				(new SectionIorH(0.6, 0.3, 0.01, 0.02, 0.005), new[] { 0.6, 0.01, 0.02, 0.02, 0.3, 0.3, 0.005 }),
				(new SectionUnsymmetricalIorH(0.7, 0.01, 0.3, 0.02, 0.025, 0.4, -0.03, 0.035), new[] { 0.7, 0.01, 0.3, 0.02, 0.025, 0.4, -0.03, 0.035 }),
				(new SectionGeneral(1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, FabricationMethod.Welded, GeneralPropertiesAlgorithm.Manual), Enumerable.Range(1, 16).Select(i => (double)i).ToArray()),
			};
			foreach (var (section, dimensions) in sections)
			{
				// DeclaredOnly keeps the inherited Section properties out; the two shear factors
				// are added separately below.
				PropertyInfo[] own = section.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly).Where(p => p.PropertyType == typeof(double)).ToArray();
				Assert.Equal(dimensions, own.Select(p => (double)p.GetValue(section)));
				foreach (PropertyInfo property in own.Concat(new[] { typeof(Section).GetProperty("ShearFactorY"), typeof(Section).GetProperty("ShearFactorZ") }))
				{
					// Adding 1.25 makes the new value differ from the old one, so a setter that
					// drops the write fails the check.
					double value = (double)property.GetValue(section) + 1.25;
					property.SetValue(section, value);
					Assert.Equal(value, (double)property.GetValue(section));
				}
				section.FabricationMethod = FabricationMethod.Rolled;
				Assert.Equal(FabricationMethod.Rolled, section.GetFabricationMethod());
				section.Dispose();
			}

			var channel = new SectionChannel(0.3, 0.1, 0.01, 0.02, WebOrientation.Negative);
			Assert.Equal(WebOrientation.Negative, channel.WebOrientation);
			channel.WebOrientation = WebOrientation.Positive;
			Assert.Equal(WebOrientation.Positive, channel.WebOrientation);
			var general = new SectionGeneral(1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, FabricationMethod.Welded, GeneralPropertiesAlgorithm.Manual);
			Assert.Equal(FabricationMethod.Welded, general.FabricationMethod);
			general.GeneralPropertiesAlgorithm = GeneralPropertiesAlgorithm.Library;
			Assert.Equal(GeneralPropertiesAlgorithm.Library, general.GeneralPropertiesAlgorithm);
			channel.GeneralSection = general;
			// 11 is the eleventh value given to general, read back through the channel.
			Assert.Equal(11.0, channel.GeneralSection.Shceny);
			general.Dispose();
			channel.Dispose();
		}

		[Fact]
		public void SectionHandleDowncastsToItsConcreteWrapperAndUpcastsBack()
		{
			var thin = new SectionPipe(2.0, 0.02);
			var thick = new SectionPipe(4.0, 0.06);
			// At 0.25 the taper gives 2 + 0.25 * (4 - 2) = 2.5 for the diameter and 0.02 + 0.25 *
			// 0.04 = 0.03 for the thickness.
			Section tapered = thin.Taper(thick, 0.25);
			var pipe = Assert.IsType<SectionPipe>(tapered);
			Assert.Equal(2.5, pipe.OuterDiameter, 12);
			Assert.Equal(0.03, pipe.Thickness, 12);

			// The wrapper made from the Section handle knows only its pipe handle until it is
			// upcast.
			Assert.Equal(0, CppClassHandler<Section>.GetHandle(pipe));
			Assert.True(CppClassHandler<SectionPipe>.TryUpcast(pipe, CppClassHandler<SectionPipe>.GetHandle(pipe)));
			Assert.NotEqual(0, CppClassHandler<Section>.GetHandle(pipe));
			pipe.ShearFactorZ = 0.8;
			Assert.Equal(0.8, pipe.ShearFactorZ);

			// Tapering between different section types throws.
			Assert.Throws<CppException>(() => thin.Taper(new SectionBar(0.1, 0.1), 0.5));
			// Handle 0 cannot be wrapped.
			Assert.Throws<Exception>(() => CppClassHandler<Section>.CreateFromHandle(0));
			pipe.Dispose();
			thin.Dispose();
			thick.Dispose();
		}
	}
}
