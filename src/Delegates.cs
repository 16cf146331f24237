/*
 * Declares two parameterless delegate types that return nothing.
 */
namespace ZALLALIA
{
    public delegate void SampleOptionChangedDelegate();
    public delegate void refreshWave();
}
