/*
 * Gives a staff one of two orientations: Horizontal or Vertocal.
 */
namespace ZALLALIA
{
    public enum StaffOrientation
    {
        Horizontal,
        Vertocal
    }
}
