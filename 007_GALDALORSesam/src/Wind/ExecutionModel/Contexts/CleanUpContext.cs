/*
 * Carries a folder and, for a clean-up step, delete and exclude file patterns paired per key into
 * DeleteSpecification objects.
 */
using System.Collections.Generic;
using GALDALOR.Sesam.ExecutionModel;

namespace GALDALOR.Sesam.Wind.ExecutionModel.Contexts
{
    public class CleanUpContext : SesamWindExecutableContext
    {
        public string FolderString { get; set; }
        public List<DeleteSpecification> CleanUpSpecifications { get; set; }

        /// <summary>
        /// Each call replaces CleanUpSpecifications with one entry per key of deletePatterns. Every
        /// such key must also be in excludePatterns, else the indexer throws KeyNotFoundException.
        /// </summary>
        public void AddCleanUpSpecification(Dictionary<string, List<string>> deletePatterns, Dictionary<string, List<string>> excludePatterns)
        {
            CleanUpSpecifications = new List<DeleteSpecification>();

            foreach (var t in deletePatterns.Keys)
            {
                CleanUpSpecifications.Add(new DeleteSpecification(deletePatterns[t], excludePatterns[t]));
            }
        }
    }

    public class DeleteSpecification
    {
        public DeleteSpecification()
        {
        }

        /// <summary>
        /// Null lists become empty lists, so both properties start non-null.
        /// </summary>
        public DeleteSpecification(List<string> deletePatterns, List<string> excludePatterns)
        {
            DeletePatterns = deletePatterns ?? new List<string>();
            ExcludePatterns = excludePatterns ?? new List<string>();
        }

        public List<string> DeletePatterns { get; set; }
        public List<string> ExcludePatterns { get; set; }
    }
}
