/*
 * Provides a draggable debug window that counts frames per second and, on request, shows managed
 * memory, object pool status and entity spawn counts. It also defines a serializable three-float
 * vector that converts to and from Unity's vector and caches its length.
 */
using System;
using UnityEngine;

namespace Utility
{
    public class SystemInfoViwer : MonoBehaviour
    {
        /// <summary>
        /// Update increments this every frame, and OnFpsTimer copies it to _FPS once a second and
        /// resets it, so FPS is the frame count of the last second.
        /// </summary>
        int _FPS = 0;
        int _FPScount = 0;

        /// <summary>
        /// Megabytes, refreshed only when Check Memory is clicked.
        /// </summary>
        double GCTotalMemory;

        Rect _WindowRect = new Rect(50, 550, 300, 200);
        Vector2 scroll = Vector2.zero;

        public int FPS
        {
            get
            {
                return _FPS;
            }
        }

        protected void Start()
        {
            // Schedules OnFpsTimer to repeat every second.
            InvokeRepeating("OnFpsTimer", -1, 1);
        }

        protected void Update()
        {
            _FPScount++;
        }

        void OnFpsTimer()
        {
            _FPS = _FPScount;
            _FPScount = 0;
        }

        void OnGUI()
        {
            string status = "System Info";

            Utility.GUI.ScreenMatrix(480, 800);

            // Called every frame, so this window stays above the others.
            UnityEngine.GUI.BringWindowToFront(gameObject.GetHashCode());
            _WindowRect = UnityEngine.GUI.Window(GetHashCode(), _WindowRect, DrawWindow, status);
        }

        public void DrawWindow(int windowId)
        {
            Utility.GUI.ScreenMatrix(480, 800);

            scroll = GUILayout.BeginScrollView(scroll);
            GUILayout.Button("FPS : " + _FPS.ToString());

            if (UnityEngine.GUILayout.Button("GC Collect"))
            {
                Resources.UnloadUnusedAssets();
                GC.Collect();
            }

            if (UnityEngine.GUILayout.Button("Check Memory"))
            {
                // Passing true forces a collection before memory is measured.
                GCTotalMemory = ConvertBytesToMegabytes(GC.GetTotalMemory(true));
            }

            GUILayout.Label(string.Format("- Mono Total : {0} mb",  GCTotalMemory.ToString("N2")));
            GUILayout.Label("- Custom Pool \n" + ObjectPoolStatus.ToString());

            GUILayout.Label("- Entity Pool SpawnedCount: " + Entity.SpawnedCount());
            GUILayout.EndScrollView();

            // Only the top 20 pixels act as the drag handle.
            UnityEngine.GUI.DragWindow(new Rect(0, 0, 10000, 20));
        }

        static double ConvertBytesToMegabytes(long bytes)
        {
            // Divides by 1024 twice, e.g. 5242880 bytes gives 5.0.
            return (bytes / 1024f) / 1024f;
        }
    }

    [Serializable]
    public class Vector3 {


        /// <summary>
        /// Length is computed only by the component and Unity-vector constructors; Set and the
        /// parameterless constructor leave it unchanged.
        /// </summary>
        public float X, Y, Z, Length;

        public Vector3(float X, float Y, float Z) {
            this.X = X;
            this.Y = Y;
            this.Z = Z;
            ComputeLength();
        }

        public Vector3() {
            
        }

        public Vector3(UnityEngine.Vector3 v) {
            this.X = v.x;
            this.Y = v.y;
            this.Z = v.z;
            ComputeLength();
        }

        private void ComputeLength() {
            // Euclidean length, e.g. (3, 4, 0) gives 5.
            Length = (float)Math.Sqrt(Math.Pow(X, 2) + Math.Pow(Y, 2) + Math.Pow(Z, 2));
        }

        public override string ToString() {
            return X + " " + Y + " " + Z;
        }

        public UnityEngine.Vector3 ToUnityVector() {
            return new UnityEngine.Vector3(X, Y, Z);
        }

        public void Set(UnityEngine.Vector3 v)
        {
            X = v.x;
            Y = v.y;
            Z = v.z;
        }

    }

}
