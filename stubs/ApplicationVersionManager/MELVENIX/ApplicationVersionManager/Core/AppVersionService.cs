// Stand-in for the Application Version Manager (MELVENIX.ApplicationVersionManager.Core).
using System.Collections.Generic;

namespace MELVENIX.ApplicationVersionManager.Core
{
    /// <summary>
    /// Gives the searcher over the application folders of a data context.
    /// </summary>
    public class AppVersionService
    {
        public AppVersionService(XmlDataContext dataContext)
            : this(dataContext.ApplicationFolders)
        {
        }

        internal AppVersionService(IEnumerable<string> applicationFolders)
        {
            AppVersionSearcher = new AppVersionSearcher(applicationFolders);
        }

        public AppVersionSearcher AppVersionSearcher { get; }
    }
}
