// Stand-in for Unity's assets, sound and storage (UnityEngine): Resources read from the Resources folder
// copied beside the program, PNG textures and sprites (read and written with the BigGustave package),
// audio clips as names, an AudioSource that prints what it plays (the speaker's stand-in), and
// PlayerPrefs kept in a file under Application.persistentDataPath.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BigGustave;

namespace UnityEngine {
    public class TextAsset : Object {
        public string text;
    }

    public class Sprite : Object {
        public Texture2D texture;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour {
        public AudioClip clip;
        public float volume = 1;
        public void Play() => Console.WriteLine("[" + name + "] plays " + (clip ? clip.name : "nothing") + " at volume " + volume);
    }

    /// <summary>Pixels as in Unity: row 0 at the bottom.</summary>
    public class Texture2D : Object {
        Color[] pixels;
        public int width { get; }
        public int height { get; }

        public Texture2D(int width, int height) {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        /// <summary>
        /// Coordinates index the array directly, so a stray x can land in a neighbouring row and
        /// other misses throw. Unity instead clamps or repeats them by the texture's wrap mode.
        /// </summary>
        public Color GetPixel(int x, int y) => pixels[y * width + x];
        public void SetPixel(int x, int y, Color color) => pixels[y * width + x] = color;
        public Color[] GetPixels() => (Color[])pixels.Clone();
        public void SetPixels(Color[] colors) => pixels = (Color[])colors.Clone();
        /// <summary>
        /// Does nothing here, whereas in Unity Apply uploads the changed pixels to the graphics
        /// card.
        /// </summary>
        public void Apply() { }

        public byte[] EncodeToPNG() {
            PngBuilder png = PngBuilder.Create(width, height, true);
            for (int y = 0; y < height; y++) {
                for (int x = 0; x < width; x++) {
                    Color c = GetPixel(x, height - 1 - y);
                    png.SetPixel(new Pixel(Byte(c.r), Byte(c.g), Byte(c.b), Byte(c.a), false), x, y);
                }
            }
            return png.Save();
        }

        static byte Byte(float f) => (byte)Math.Round(Math.Clamp(f, 0, 1) * 255);

        internal static Texture2D Read(string file) {
            Png png = Png.Open(file);
            var texture = new Texture2D(png.Width, png.Height);
            for (int y = 0; y < png.Height; y++) {
                for (int x = 0; x < png.Width; x++) {
                    Pixel p = png.GetPixel(x, y);
                    texture.SetPixel(x, png.Height - 1 - y, new Color(p.R / 255f, p.G / 255f, p.B / 255f, p.A / 255f));
                }
            }
            return texture;
        }
    }

    public static class Resources {
        static string Folder(string path) => Path.Combine(AppContext.BaseDirectory, "Resources", path);

        /// <summary>The asset at path, without its extension, or null where there is none of that type.</summary>
        public static Object Load(string path, Type systemTypeInstance) {
            string folder = Path.GetDirectoryName(Folder(path));
            string file = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            return Asset(file, systemTypeInstance);
        }

        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

        public static T[] LoadAll<T>(string path) where T : Object =>
            Directory.Exists(Folder(path)) ? Directory.GetFiles(Folder(path)).Select(f => Asset(f, typeof(T))).OfType<T>().ToArray() : new T[0];

        static Object Asset(string file, Type type) {
            if (file == null) return null;
            string ext = Path.GetExtension(file).ToLowerInvariant();
            Object asset = ext == ".png" ? (type == typeof(Sprite) ? new Sprite { texture = Texture2D.Read(file) } : Texture2D.Read(file))
                : ext == ".json" || ext == ".txt" ? new TextAsset { text = File.ReadAllText(file) }
                : ext == ".wav" || ext == ".ogg" || ext == ".mp3" ? new AudioClip()
                : null;
            if (asset == null || !type.IsInstanceOfType(asset)) return null;
            asset.name = Path.GetFileNameWithoutExtension(file);
            return asset;
        }
    }

    /// <summary>Every value is written to the file at each Set, so the next run of the program reads it back.</summary>
    public static class PlayerPrefs {
        static Dictionary<string, string> prefs;
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

        static Dictionary<string, string> Prefs => prefs ??= File.Exists(FilePath)
            ? File.ReadAllLines(FilePath).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1])
            : new Dictionary<string, string>();

        public static string GetString(string key, string defaultValue = "") => Prefs.TryGetValue(key, out string v) ? v : defaultValue;
        public static int GetInt(string key, int defaultValue = 0) => Prefs.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue;
        public static void SetInt(string key, int value) => SetString(key, value.ToString());

        /// <summary>
        /// Unity writes PlayerPrefs to disk on PlayerPrefs.Save or when the application quits, not
        /// at each Set.
        /// </summary>
        public static void SetString(string key, string value) {
            Prefs[key] = value;
            File.WriteAllLines(FilePath, Prefs.Select(p => p.Key + "\t" + p.Value));
        }

        internal static void Reload() => prefs = null;
    }
}
