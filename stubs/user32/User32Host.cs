// Stands in for the Windows side around user32: points the game's user32 imports at libuser32.so
// beside the app, presses keys for its keyboard hook, moves the cursor, resizes the window for the
// player and reads the window.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using UnityEngine;

namespace Stubs
{
    public static class User32Host
    {
        [DllImport("user32")]
        static extern int stub_key(int vkCode, int alt, int repeats);

        [DllImport("user32")]
        static extern void stub_set_cursor(int x, int y);

        [DllImport("user32")]
        static extern int stub_window(out int x, out int y, out int w, out int h, out uint style, out int shown);

        [DllImport("user32")]
        static extern void stub_resolution(int width, int height, int fullscreen);

        [DllImport("user32")]
        static extern void stub_reset();

        static readonly List<Assembly> installed = new List<Assembly>();
        static IntPtr library;

        /// <summary>
        /// Resolves the game's "user32", "user32.dll" and "user32.Dll" imports to libuser32.so and
        /// starts a new run: the program has not asked for its window yet and the cursor is at 0,0.
        /// </summary>
        public static void Install(Assembly gameAssembly)
        {
            lock (installed)
            {
                foreach (Assembly assembly in new[] { typeof(User32Host).Assembly, gameAssembly })
                {
                    if (!installed.Contains(assembly))
                    {
                        NativeLibrary.SetDllImportResolver(assembly, Resolve);
                        installed.Add(assembly);
                    }
                }
            }
            stub_reset();
        }

        static IntPtr Resolve(string libraryName, Assembly assembly, DllImportSearchPath? searchPath)
        {
            if (libraryName != "user32" && !libraryName.Equals("user32.dll", StringComparison.OrdinalIgnoreCase))
                return IntPtr.Zero;
            if (library == IntPtr.Zero)
                library = NativeLibrary.Load(Path.Combine(AppContext.BaseDirectory, "libuser32.so"));
            return library;
        }

        /// <summary>
        /// The key is pressed, auto-repeated that many times and released: the installed keyboard
        /// hook gets it (with Alt held when alt). Returns true when the hook swallowed the press.
        /// </summary>
        public static bool Key(KeyCode key, bool alt, int repeats)
        {
            int vkCode = VirtualKey(key);
            if (vkCode == 0)
                return false;
            return stub_key(vkCode, alt ? 1 : 0, repeats) != 0;
        }

        /// <summary>
        /// The Windows virtual-key code of a Unity key, 0 for a key without one here.
        /// </summary>
        static int VirtualKey(KeyCode key)
        {
            if (key >= KeyCode.Alpha0 && key <= KeyCode.Alpha9)
                return 0x30 + (key - KeyCode.Alpha0);
            if (key >= KeyCode.Keypad0 && key <= KeyCode.Keypad9)
                return 0x60 + (key - KeyCode.Keypad0);

            switch (key)
            {
                case KeyCode.Tab: return 0x09;
                case KeyCode.Return: return 0x0D;
                case KeyCode.Escape: return 0x1B;
                case KeyCode.Space: return 0x20;
                case KeyCode.LeftArrow: return 0x25;
                case KeyCode.RightArrow: return 0x27;
                case KeyCode.LeftWindows: return 0x5B;
                case KeyCode.RightWindows: return 0x5C;
                case KeyCode.F4: return 0x73;
            }
            return 0;
        }

        /// <summary>
        /// Puts the cursor at a desktop position, as GetCursorPos reports it.
        /// </summary>
        public static void SetCursor(int x, int y)
        {
            stub_set_cursor(x, y);
        }

        /// <summary>
        /// The player's part of Screen.SetResolution: its window takes the new size, and full screen
        /// covers the desktop.
        /// </summary>
        public static void Resolution(int width, int height, bool fullscreen)
        {
            stub_resolution(width, height, fullscreen ? 1 : 0);
        }

        /// <summary>
        /// One line describing the window, or null while the program has not asked for it.
        /// </summary>
        public static string Window()
        {
            int x, y, w, h, shown;
            uint style;
            if (stub_window(out x, out y, out w, out h, out style, out shown) == 0)
                return null;
            string[] names = { "hidden", "normal", "minimized", "maximized" };
            return string.Format("window x={0} y={1} w={2} h={3} style=0x{4:X8} shown={5}", x, y, w, h, style, names[shown]);
        }
    }
}
