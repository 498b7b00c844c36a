/*
 * Loads a superelement model. It first loads the top-level SIF file from the provider, builds its
 * hierarchy, then loads each other superelement type in that hierarchy once. The files are stored
 * by type in SuperElements. elementLoading is raised before each file is opened, and
 * progressChanged is passed on to each read.
 */
using System;
using System.Collections.Generic;

namespace GALDALOR.Sesam.Commons.IO
{
	public class SifModel
	{
		public SifModel()
		{
			SuperElements = new Dictionary<int, SifFile>();
		}

		public void Load(ISuperElementProvider provider, EventHandler<SifReader.ReadProgressEventArgs> progressChanged = null, EventHandler<ElementLoadingEventArgs> elementLoading = null)
		{
			TopSel = provider.TopLevelSuperElementNumber;

			if (elementLoading != null)
			{
				elementLoading(this, new ElementLoadingEventArgs { SuperElementType = TopSel });
			}

			SifFile sif = SifFile.Load(provider.OpenElement(TopSel), progressChanged);

			SuperElements.Add(TopSel, sif);
			Hierarchy = SifHierarchy.Load(sif);
			// Without a readable hierarchy, only the top-level file is loaded.
			if (Hierarchy == null)
				return;

			foreach (int sel in Hierarchy.GetUniqueChildSuperElements())
			{
				// Skips the top-level type, which is also in the hierarchy's list because the root
				// is included.
				if (SuperElements.ContainsKey(sel))
					continue;

				if (elementLoading != null)
				{
					elementLoading(this, new ElementLoadingEventArgs { SuperElementType = sel });
				}
				SifFile s = SifFile.Load(provider.OpenElement(sel), progressChanged);
				SuperElements.Add(sel, s);
			}
		}

		public SifHierarchy Hierarchy { get; private set; }

		public Dictionary<int, SifFile> SuperElements { get; private set; }

		public SifFile TopLevelSuperElement
		{
			get
			{
				// Throws KeyNotFoundException before Load has run.
				return SuperElements[TopSel];
			}
		}

		public int TopSel { get; private set; }

		public SifFile GetSuperElement(int seltyp)
		{
			return SuperElements[seltyp];
		}

		public class ElementLoadingEventArgs : EventArgs
		{
			public string Path { get; set; }
			public int SuperElementType { get; set; }

			public ElementLoadingEventArgs()
			{
			}
		}
	}
}
