/*
 * Int-backed enums naming the three axes plus VM, and a left or right side.
 */
namespace ShawshankLibrary.PLM
{
    /// <summary>
    /// Axis
    /// </summary>
    public enum Axis : int
    {
        Axis1,
        Axis2,
        Axis3,
        VM
    }

    public enum PLMSide : int
    {
        left, 
        right
    }
}
