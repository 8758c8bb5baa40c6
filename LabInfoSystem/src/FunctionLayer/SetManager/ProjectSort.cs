/*
 * Names the two project sorts: three-part and five-part differential.
 */
namespace LabInfoSystem.FunctionLayer.SetManager
{
    public enum ProjectSort { ThreePartDifferent, FivePartDifferent }
}
