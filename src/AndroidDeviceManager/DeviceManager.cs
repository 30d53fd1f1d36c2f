/*
 * Caches the screen size in pixels, an AspectRatio built from it, and the world-space area seen by
 * the main orthographic camera. The cached values stay at their zero defaults until
 * InitializeAction is invoked, and that call needs Camera.main to exist.
 */
using System;
using UnityEngine;

namespace AndroidDeviceManager
{
    public static class DeviceManager
    {
        private static Vector2 _screenDimensions;
        private static Vector2 _cameraSize;
        private static AspectRatio _aspectRatio;
        /// <summary>
        /// Hands out the private initializer as a delegate, so outside code can run it without
        /// being able to call it by name.
        /// </summary>
        public static Action InitializeAction { get { return OnInitializeDevice; } }

        public static Vector2 ScreenDimensions { get { return _screenDimensions; } }

        public static AspectRatio ScreenAspectRatio { get { return _aspectRatio; } }

        public static Vector2 CameraSize { get { return _cameraSize; } }

        private static void OnInitializeDevice()
        {
            _screenDimensions = GetRealScreenDimensions();
            _aspectRatio = new AspectRatio(ScreenDimensions);
            // Orthographic size is half the view height, so height is size × 2 and width is that
            // height times WidthToHeight. For example, size 5 with WidthToHeight 0.5625 gives
            // 5.625 × 10.
            _cameraSize = new Vector2(Camera.main.orthographicSize * ScreenAspectRatio.WidthToHeight * 2, Camera.main.orthographicSize * 2);
        }

        public static Vector2 GetRealScreenDimensions()
        {
            return new Vector2(Screen.width, Screen.height);
        }
    }
}
