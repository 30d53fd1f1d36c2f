/*
 * Holds a width and height and exposes their two ratios. For 1920 by 1080, WidthToHeight is about
 * 1.78 and HeightToWidth is 0.5625.
 */
using UnityEngine;

namespace AndroidDeviceManager
{
	public class AspectRatio
	{
	    		    
        public float W;
        public float H;
        public AspectRatio()
        {
            // desired aspect ratio
            W = 0.0f;
            // With both values at zero, each ratio divides zero by zero and gives NaN.
            H = 0.0f;
        }       

        public AspectRatio(Vector2 Dimensions)
        {
            W = Dimensions.x;
            H = Dimensions.y;
        }       

        public float WidthToHeight
        {
            get   { return W / H; }
        }

        public float HeightToWidth
        {
            get    { return H / W;  }
        }
	}
}
