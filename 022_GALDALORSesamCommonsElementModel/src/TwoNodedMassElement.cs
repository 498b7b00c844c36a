namespace GALDALOR.Sesam.Commons.ElementModel
{
    /// <summary>
    /// 2-node mass element.
    ///  </summary>
    public class TwoNodedMassElement: MassElement
    {  
    }
}
