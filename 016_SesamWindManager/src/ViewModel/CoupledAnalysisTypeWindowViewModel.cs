/*
 * Holds the coupled analysis type chosen in its window, starting as Undefined until set.
 */
using SesamWindModel;

namespace SesamWindManager.ViewModel;

public class CoupledAnalysisTypeWindowViewModel : ScalableBaseViewModel
{
    public CoupledAnalysisType CoupledAnalysisType { get; set; } = CoupledAnalysisType.Undefined;
}
