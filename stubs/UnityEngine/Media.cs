// Stand-in for the Unity engine's media and device objects: Texture2D with real PNG encoding and
// decoding, Sprite, WWW (file:// and loopback http only), Ping (UNITY_PING_HOST only), AudioSource,
// ParticleSystem, Animator, Camera and GUIStyle. Nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class UnityException : Exception
    {
        public UnityException(string message) : base(message)
        {
        }
    }

    public class Texture : Object
    {
        public virtual int width { get; protected set; }
        public virtual int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        private Color32[] pixels;

        public Texture2D(int width, int height)
        {
            Resize(width, height);
        }

        private void Resize(int w, int h)
        {
            width = w;
            height = h;
            pixels = new Color32[w * h];
        }

        public Color GetPixel(int x, int y)
        {
            x = Mathf.Clamp(x, 0, width - 1);
            y = Mathf.Clamp(y, 0, height - 1);
            return pixels[y * width + x];
        }

        public void SetPixel(int x, int y, Color color)
        {
            pixels[y * width + x] = color;
        }

        public void Apply()
        {
        }

        public void Apply(bool updateMipmaps, bool makeNoLongerReadable)
        {
        }

        // PNG, 8-bit RGBA, rows from the top as the format wants (Unity's rows start at the bottom).
        public byte[] EncodeToPNG()
        {
            MemoryStream raw = new MemoryStream();
            for (int y = height - 1; y >= 0; y--)
            {
                raw.WriteByte(0);
                for (int x = 0; x < width; x++)
                {
                    Color32 c = pixels[y * width + x];
                    raw.WriteByte(c.r);
                    raw.WriteByte(c.g);
                    raw.WriteByte(c.b);
                    raw.WriteByte(c.a);
                }
            }
            MemoryStream compressed = new MemoryStream();
            using (ZLibStream z = new ZLibStream(compressed, CompressionLevel.Optimal, true))
            {
                raw.Position = 0;
                raw.CopyTo(z);
            }
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            byte[] header = new byte[13];
            WriteInt(header, 0, width);
            WriteInt(header, 4, height);
            header[8] = 8;
            header[9] = 6;
            WriteChunk(png, "IHDR", header);
            WriteChunk(png, "IDAT", compressed.ToArray());
            WriteChunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        // Reads an 8-bit, non-interlaced PNG (grey, RGB, grey-alpha or RGBA).
        public bool LoadImage(byte[] data)
        {
            try
            {
                if (data == null || data.Length < 8 || data[0] != 137 || data[1] != 80)
                {
                    return false;
                }
                int pos = 8;
                int w = 0;
                int h = 0;
                int colorType = 0;
                MemoryStream idat = new MemoryStream();
                while (pos + 8 <= data.Length)
                {
                    int length = ReadInt(data, pos);
                    string type = Encoding.ASCII.GetString(data, pos + 4, 4);
                    if (type == "IHDR")
                    {
                        w = ReadInt(data, pos + 8);
                        h = ReadInt(data, pos + 12);
                        colorType = data[pos + 17];
                        if (data[pos + 16] != 8 || data[pos + 20] != 0)
                        {
                            return false;
                        }
                    }
                    else if (type == "IDAT")
                    {
                        idat.Write(data, pos + 8, length);
                    }
                    pos += 12 + length;
                }
                int channels = colorType == 0 ? 1 : colorType == 2 ? 3 : colorType == 4 ? 2 : colorType == 6 ? 4 : 0;
                if (channels == 0 || w <= 0 || h <= 0)
                {
                    return false;
                }
                idat.Position = 0;
                MemoryStream raw = new MemoryStream();
                using (ZLibStream z = new ZLibStream(idat, CompressionMode.Decompress))
                {
                    z.CopyTo(raw);
                }
                byte[] bytes = raw.ToArray();
                int stride = w * channels;
                byte[] previous = new byte[stride];
                Resize(w, h);
                for (int row = 0; row < h; row++)
                {
                    int filter = bytes[row * (stride + 1)];
                    byte[] line = new byte[stride];
                    Array.Copy(bytes, row * (stride + 1) + 1, line, 0, stride);
                    Unfilter(filter, line, previous, channels);
                    for (int x = 0; x < w; x++)
                    {
                        int i = x * channels;
                        byte r = line[i];
                        byte g = channels >= 3 ? line[i + 1] : r;
                        byte b = channels >= 3 ? line[i + 2] : r;
                        byte a = channels == 4 ? line[i + 3] : channels == 2 ? line[i + 1] : (byte)255;
                        pixels[(h - 1 - row) * w + x] = new Color32(r, g, b, a);
                    }
                    previous = line;
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private static void Unfilter(int filter, byte[] line, byte[] previous, int bpp)
        {
            for (int i = 0; i < line.Length; i++)
            {
                int left = i >= bpp ? line[i - bpp] : 0;
                int up = previous[i];
                int upLeft = i >= bpp ? previous[i - bpp] : 0;
                int add = 0;
                switch (filter)
                {
                    case 1: add = left; break;
                    case 2: add = up; break;
                    case 3: add = (left + up) / 2; break;
                    case 4:
                        int p = left + up - upLeft;
                        int pa = Math.Abs(p - left);
                        int pb = Math.Abs(p - up);
                        int pc = Math.Abs(p - upLeft);
                        add = pa <= pb && pa <= pc ? left : pb <= pc ? up : upLeft;
                        break;
                }
                line[i] = (byte)(line[i] + add);
            }
        }

        private static int ReadInt(byte[] data, int pos)
        {
            return (data[pos] << 24) | (data[pos + 1] << 16) | (data[pos + 2] << 8) | data[pos + 3];
        }

        private static void WriteInt(byte[] data, int pos, int value)
        {
            data[pos] = (byte)(value >> 24);
            data[pos + 1] = (byte)(value >> 16);
            data[pos + 2] = (byte)(value >> 8);
            data[pos + 3] = (byte)value;
        }

        private static void WriteChunk(Stream stream, string type, byte[] body)
        {
            byte[] chunk = new byte[body.Length + 12];
            WriteInt(chunk, 0, body.Length);
            Encoding.ASCII.GetBytes(type, 0, 4, chunk, 4);
            Array.Copy(body, 0, chunk, 8, body.Length);
            uint crc = 0xFFFFFFFF;
            for (int i = 4; i < body.Length + 8; i++)
            {
                crc ^= chunk[i];
                for (int k = 0; k < 8; k++)
                {
                    crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
                }
            }
            WriteInt(chunk, body.Length + 8, (int)~crc);
            stream.Write(chunk, 0, chunk.Length);
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }
        public Vector4 border { get; private set; }

        public Rect textureRect
        {
            get { return rect; }
        }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return Create(texture, rect, pivot, 100f);
        }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            return new Sprite { texture = texture, rect = rect, pivot = pivot, name = texture == null ? string.Empty : texture.name };
        }
    }

    // A download: file:// and loopback http only; every other address answers an error.
    public class WWW : CustomYieldInstruction, IDisposable
    {
        private readonly Task<byte[]> request;
        private Texture2D loadedTexture;

        public string url { get; private set; }

        public WWW(string url)
        {
            this.url = url;
            request = Task.Run(() => Fetch(url));
        }

        private static async Task<byte[]> Fetch(string url)
        {
            Uri uri = new Uri(url);
            if (uri.IsFile)
            {
                return File.ReadAllBytes(uri.LocalPath);
            }
            if ((uri.Scheme == "http" || uri.Scheme == "https") && uri.IsLoopback)
            {
                using (HttpClient client = new HttpClient())
                {
                    HttpResponseMessage response = await client.GetAsync(uri);
                    response.EnsureSuccessStatusCode();
                    return await response.Content.ReadAsByteArrayAsync();
                }
            }
            throw new IOException("Cannot resolve destination host");
        }

        public bool isDone
        {
            get { return request.IsCompleted; }
        }

        public override bool keepWaiting
        {
            get { return !isDone; }
        }

        public string error
        {
            get
            {
                if (!request.IsCompleted || !request.IsFaulted)
                {
                    return null;
                }
                Exception e = request.Exception.GetBaseException();
                return e.Message;
            }
        }

        public byte[] bytes
        {
            get { return request.IsCompleted && !request.IsFaulted ? request.Result : new byte[0]; }
        }

        public string text
        {
            get { return Encoding.UTF8.GetString(bytes); }
        }

        public Texture2D texture
        {
            get
            {
                if (loadedTexture == null)
                {
                    loadedTexture = new Texture2D(2, 2);
                    if (!loadedTexture.LoadImage(bytes))
                    {
                        loadedTexture = new Texture2D(8, 8);
                    }
                }
                return loadedTexture;
            }
        }

        public void Dispose()
        {
        }
    }

    // Pings UNITY_PING_HOST in place of the address that the game names; without it nothing is sent.
    public sealed class Ping
    {
        private readonly Task<int> reply;

        public Ping(string address)
        {
            string host = Environment.GetEnvironmentVariable("UNITY_PING_HOST");
            reply = string.IsNullOrEmpty(host) ? Task.FromResult(-1) : Task.Run(() => Send(host));
        }

        private static int Send(string host)
        {
            try
            {
                using (System.Net.NetworkInformation.Ping ping = new System.Net.NetworkInformation.Ping())
                {
                    System.Net.NetworkInformation.PingReply answer = ping.Send(host, 1000);
                    return answer.Status == System.Net.NetworkInformation.IPStatus.Success ? (int)answer.RoundtripTime : -1;
                }
            }
            catch (Exception)
            {
                return -1;
            }
        }

        public bool isDone
        {
            get { return reply.IsCompleted; }
        }

        public int time
        {
            get { return reply.IsCompleted ? reply.Result : -1; }
        }

        public void DestroyPing()
        {
        }
    }

    public class AudioClip : Object
    {
        public float length = 1f;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        [NonSerialized]
        private float endTime = -1f;

        public bool isPlaying
        {
            get { return endTime >= 0f && (clip == null || Time.time < endTime); }
        }

        public void Play()
        {
            endTime = Time.time + (clip == null ? 0f : clip.length);
        }

        public void Stop()
        {
            endTime = -1f;
        }
    }

    public struct ParticleSystemMinMaxGradient
    {
        public Color color;

        public static implicit operator ParticleSystemMinMaxGradient(Color color)
        {
            return new ParticleSystemMinMaxGradient { color = color };
        }
    }

    public class ParticleSystem : Component
    {
        public struct MainModule
        {
            internal ParticleSystem system;

            public ParticleSystemMinMaxGradient startColor
            {
                get { return system.startColorValue; }
                set { system.startColorValue = value; }
            }
        }

        public ParticleSystemMinMaxGradient startColorValue;
        [NonSerialized]
        private bool playing;

        public MainModule main
        {
            get { return new MainModule { system = this }; }
        }

        public bool isPlaying
        {
            get { return playing; }
        }

        public void Play()
        {
            playing = true;
        }

        public void Stop()
        {
            playing = false;
        }
    }

    public class Animator : Behaviour
    {
        public string currentState { get; private set; }

        public void Play(string stateName)
        {
            currentState = stateName;
        }
    }

    public class Camera : Behaviour
    {
    }

    public class GUIStyleState
    {
        public Texture2D background;
        public Color textColor;
    }

    public class GUIStyle
    {
        public GUIStyleState normal = new GUIStyleState();
    }
}
