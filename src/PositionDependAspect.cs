/*
 * Moves this object once at startup to a position chosen for the device's aspect ratio, then
 * removes this component and keeps the GameObject. The local flag decides whether the stored
 * vectors are applied as local or world positions.
 */
using UnityEngine;

public class PositionDependAspect : MonoBehaviour
{
    public bool local;

    public Vector3 ratio_16x10;
    public Vector3 ratio_16x9;
    public Vector3 ratio_18x9;
    public Vector3 ratio_17x10;
    public Vector3 ratio_3x2;
    public Vector3 ratio_4x3;
    public Vector3 ratio_5x3;
    public Vector3 ratio_5x4;
    public Vector3 ratio_71x40;

    void Start()
    {
        DeviceAspectRatio dar = AspectRatio.GetAspectRatio();
        // This is the starting value, in the space the flag names, kept if no case below matches.
        Vector3 selectedPosition = local ? this.transform.localPosition : this.transform.position;

        // All nine enum values have a case, so any defined ratio overwrites the position, and a
        // field left unset applies (0,0,0).
        switch(dar)
        {
            case DeviceAspectRatio.ratio_16x10: selectedPosition = ratio_16x10; break;
            case DeviceAspectRatio.ratio_16x9: selectedPosition = ratio_16x9; break;
            case DeviceAspectRatio.ratio_18x9: selectedPosition = ratio_18x9; break;
            case DeviceAspectRatio.ratio_17x10: selectedPosition = ratio_17x10; break;
            case DeviceAspectRatio.ratio_3x2: selectedPosition = ratio_3x2; break;
            case DeviceAspectRatio.ratio_4x3: selectedPosition = ratio_4x3; break;
            case DeviceAspectRatio.ratio_5x3: selectedPosition = ratio_5x3; break;
            case DeviceAspectRatio.ratio_5x4: selectedPosition = ratio_5x4; break;
            case DeviceAspectRatio.ratio_71x40: selectedPosition = ratio_71x40; break;
        }

        if(local)
        {
            this.transform.localPosition = selectedPosition;
        }
        else
        {
            this.transform.position = selectedPosition;
        }

        // Only the component is removed, so the placement is never recomputed after startup.
        Destroy(this);
    }
}
