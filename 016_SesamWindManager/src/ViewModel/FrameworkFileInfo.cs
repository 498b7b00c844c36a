
/*
 * Wraps an input file specification, copying its number, lifetime and name once at construction;
 * only Lifetime writes back to the specification.
 */
namespace SesamWindManager.ViewModel
{
    public class FrameworkFileInfo
    {
        private readonly SesamWindModel.InputFileSpecification fileInfo;
        public FrameworkFileInfo(SesamWindModel.InputFileSpecification fileInfo)
        {
            this.fileInfo = fileInfo;
            Number = fileInfo.Number;
            lifetime = fileInfo.Lifetime;
            Name = fileInfo.Name;
        }

        public int Number { get; set; }
        private double lifetime = 1.0;

        public double Lifetime
        {
            get => lifetime;
            set
            {
                // Zero or negative values are dropped without notice, so both copies keep the old
                // lifetime.
                if (value > 0)
                {
                    lifetime = value;
                    fileInfo.Lifetime = lifetime;
                }
            }
        }

        public string Name { get; set; }
    }
}
