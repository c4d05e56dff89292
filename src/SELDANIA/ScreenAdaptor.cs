/*
 * When openAdptor is set, Start calls Adjust, which scales a UI object for the device by
 * DeviceUtil.adjustScaleX. It sets the local x and y scale to that factor and, if the matching
 * flags are on, also scales the local position and changes the widget's top anchor.
 */
using UnityEngine;

namespace SELDANIA
{
	public class ScreenAdaptor : MonoBehaviour
    {

       
        public bool adjustPos = false;

        public bool adjustAnchors = false;

        public bool openAdptor = false;

        public void Adjust()
        {
            if (!openAdptor)
                return;

            Vector3 newScale = transform.localScale;
            newScale.x = DeviceUtil.adjustScaleX * 1f;
            // Both axes use the x factor, so the object keeps its aspect ratio.
            newScale.y = DeviceUtil.adjustScaleX * 1f;
            transform.localScale = newScale;

            if (adjustPos)
            {
                AdjustPos();
            }
            if (adjustAnchors)
            {
                AdjustAnchors();
            }
        }

        void AdjustPos()
        {
            Vector3 newPosition = transform.localPosition;

            newPosition.x *= DeviceUtil.adjustScaleX;
            // Position is multiplied by the factor, so 200 at a factor of 0.9 becomes 180.
            newPosition.y *= DeviceUtil.adjustScaleX;

            transform.localPosition = newPosition;
        }

        public void AdjustAnchors()
        {
            var widget = transform.GetComponent<UIWidget>();
            if (widget == null)
                return;

            // The anchor's relative value is multiplied by 2 minus the factor: a factor of 0.9
            // gives 1.1, moving the anchor in the opposite direction to the scale.
            widget.topAnchor.relative *= (2 - DeviceUtil.adjustScaleX);
      
            widget.UpdateAnchors();
        }
        void Start()
        {
            if (!openAdptor)
                return;

            Adjust();
        }
    }
}
