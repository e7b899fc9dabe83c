/*
 * Stand-in for the Standard Assets' CrossPlatformInput: reads the same input state as Input, plus
 * the virtual axes set through SetAxis. Joystick is the on-screen stick's component.
 */
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        static readonly Dictionary<string, float> virtuais = new Dictionary<string, float>();

        public static float GetAxis(string name) => virtuais.TryGetValue(name, out float v) ? v : Input.GetAxis(name);
        public static float GetAxisRaw(string name) => virtuais.TryGetValue(name, out float v) ? v : Input.GetAxisRaw(name);
        public static bool GetButton(string name) => Input.GetButton(name);
        public static bool GetButtonDown(string name) => Input.GetButtonDown(name);
        public static bool GetButtonUp(string name) => Input.GetButtonUp(name);
        public static void SetAxis(string name, float value) => virtuais[name] = value;

        internal static void Limpar() => virtuais.Clear();
    }

    public class Joystick : MonoBehaviour { }
}
