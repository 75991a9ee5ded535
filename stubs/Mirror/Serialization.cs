// Stand-in for Mirror's serialization: NetworkWriter and NetworkReader with the extensions that
// GeneratedNetworkCode names, the Writer<T>/Reader<T> slots it fills, and the message types it
// reads and writes. The encoding is this stand-in's own; each Read reads what its Write wrote.
// Objects travel as their netId and come back through the spawned objects.
using System;
using System.IO;
using UnityEngine;

namespace Mirror
{
    public class NetworkWriter
    {
        readonly MemoryStream stream = new MemoryStream();
        internal readonly BinaryWriter writer;

        public NetworkWriter()
        {
            writer = new BinaryWriter(stream);
        }

        public byte[] ToArray()
        {
            writer.Flush();
            return stream.ToArray();
        }
    }

    public class NetworkReader
    {
        internal readonly BinaryReader reader;

        public NetworkReader(byte[] bytes)
        {
            reader = new BinaryReader(new MemoryStream(bytes));
        }
    }

    public static class Writer<T>
    {
        public static Action<NetworkWriter, T> write;
    }

    public static class Reader<T>
    {
        public static Func<NetworkReader, T> read;
    }

    public static class NetworkWriterExtensions
    {
        public static void WriteByte(this NetworkWriter w, byte value) => w.writer.Write(value);
        public static void WriteSByte(this NetworkWriter w, sbyte value) => w.writer.Write(value);
        public static void WriteChar(this NetworkWriter w, char value) => w.writer.Write((ushort)value);
        public static void WriteBoolean(this NetworkWriter w, bool value) => w.writer.Write(value);
        public static void WriteUInt16(this NetworkWriter w, ushort value) => w.writer.Write(value);
        public static void WriteInt16(this NetworkWriter w, short value) => w.writer.Write(value);
        public static void WriteSingle(this NetworkWriter w, float value) => w.writer.Write(value);
        public static void WriteDouble(this NetworkWriter w, double value) => w.writer.Write(value);
        public static void WriteDecimal(this NetworkWriter w, decimal value) => w.writer.Write(value);
        public static void WritePackedInt32(this NetworkWriter w, int value) => w.writer.Write7BitEncodedInt(value);
        public static void WritePackedUInt32(this NetworkWriter w, uint value) => w.writer.Write7BitEncodedInt64(value);
        public static void WritePackedInt64(this NetworkWriter w, long value) => w.writer.Write7BitEncodedInt64(value);
        public static void WritePackedUInt64(this NetworkWriter w, ulong value) => w.writer.Write7BitEncodedInt64((long)value);

        // A leading flag tells null from the empty string.
        public static void WriteString(this NetworkWriter w, string value)
        {
            w.WriteBoolean(value != null);
            if (value != null)
            {
                // The string is written with BinaryWriter's own length prefix and no cap on its
                // size. Mirror instead limits a written string's length and throws when it is
                // exceeded.
                w.writer.Write(value);
            }
        }

        // The length, or -1 for null, then the bytes.
        public static void WriteBytesAndSize(this NetworkWriter w, byte[] value)
        {
            w.WritePackedInt32(value == null ? -1 : value.Length);
            if (value != null)
            {
                w.writer.Write(value);
            }
        }

        public static void WriteBytesAndSizeSegment(this NetworkWriter w, ArraySegment<byte> value) => w.WriteBytesAndSize(value.Array == null ? null : value.ToArray());

        public static void WriteVector2(this NetworkWriter w, Vector2 v)
        {
            w.WriteSingle(v.x);
            w.WriteSingle(v.y);
        }

        public static void WriteVector3(this NetworkWriter w, Vector3 v)
        {
            w.WriteSingle(v.x);
            w.WriteSingle(v.y);
            w.WriteSingle(v.z);
        }

        public static void WriteVector4(this NetworkWriter w, Vector4 v)
        {
            w.WriteVector3(new Vector3(v.x, v.y, v.z));
            w.WriteSingle(v.w);
        }

        public static void WriteVector2Int(this NetworkWriter w, Vector2Int v)
        {
            w.WritePackedInt32(v.x);
            w.WritePackedInt32(v.y);
        }

        public static void WriteVector3Int(this NetworkWriter w, Vector3Int v)
        {
            w.WriteVector2Int(new Vector2Int(v.x, v.y));
            w.WritePackedInt32(v.z);
        }

        public static void WriteColor(this NetworkWriter w, Color c) => w.WriteVector4(new Vector4(c.r, c.g, c.b, c.a));
        public static void WriteColor32(this NetworkWriter w, Color32 c) => w.writer.Write(new[] { c.r, c.g, c.b, c.a });
        public static void WriteQuaternion(this NetworkWriter w, Quaternion q) => w.WriteVector4(new Vector4(q.x, q.y, q.z, q.w));
        public static void WriteRect(this NetworkWriter w, Rect r) => w.WriteVector4(new Vector4(r.x, r.y, r.width, r.height));

        public static void WritePlane(this NetworkWriter w, Plane p)
        {
            w.WriteVector3(p.normal);
            w.WriteSingle(p.distance);
        }

        public static void WriteRay(this NetworkWriter w, Ray r)
        {
            w.WriteVector3(r.origin);
            w.WriteVector3(r.direction);
        }

        public static void WriteMatrix4x4(this NetworkWriter w, Matrix4x4 m)
        {
            for (int i = 0; i < 16; i++)
            {
                w.WriteSingle(m[i]);
            }
        }

        public static void WriteGuid(this NetworkWriter w, Guid value) => w.writer.Write(value.ToByteArray());
        public static void WriteNetworkIdentity(this NetworkWriter w, NetworkIdentity value) => w.WritePackedUInt32(value == null ? 0 : value.netId);
        public static void WriteTransform(this NetworkWriter w, Transform value) => w.WriteNetworkIdentity(value == null ? null : value.GetComponent<NetworkIdentity>());
        public static void WriteGameObject(this NetworkWriter w, GameObject value) => w.WriteNetworkIdentity(value == null ? null : value.GetComponent<NetworkIdentity>());
        public static void WriteUri(this NetworkWriter w, Uri value) => w.WriteString(value?.ToString());

        // The count, or -1 for null, then each element through its Writer<T> slot.
        public static void WriteArray<T>(this NetworkWriter w, T[] array)
        {
            w.WritePackedInt32(array == null ? -1 : array.Length);
            foreach (T item in array ?? new T[0])
            {
                Writer<T>.write(w, item);
            }
        }
    }

    public static class NetworkReaderExtensions
    {
        public static byte ReadByte(this NetworkReader r) => r.reader.ReadByte();
        public static sbyte ReadSByte(this NetworkReader r) => r.reader.ReadSByte();
        public static char ReadChar(this NetworkReader r) => (char)r.reader.ReadUInt16();
        public static bool ReadBoolean(this NetworkReader r) => r.reader.ReadBoolean();
        public static ushort ReadUInt16(this NetworkReader r) => r.reader.ReadUInt16();
        public static short ReadInt16(this NetworkReader r) => r.reader.ReadInt16();
        public static float ReadSingle(this NetworkReader r) => r.reader.ReadSingle();
        public static double ReadDouble(this NetworkReader r) => r.reader.ReadDouble();
        public static decimal ReadDecimal(this NetworkReader r) => r.reader.ReadDecimal();
        public static int ReadPackedInt32(this NetworkReader r) => r.reader.Read7BitEncodedInt();
        public static uint ReadPackedUInt32(this NetworkReader r) => (uint)r.reader.Read7BitEncodedInt64();
        public static long ReadPackedInt64(this NetworkReader r) => r.reader.Read7BitEncodedInt64();
        public static ulong ReadPackedUInt64(this NetworkReader r) => (ulong)r.reader.Read7BitEncodedInt64();
        public static string ReadString(this NetworkReader r) => r.ReadBoolean() ? r.reader.ReadString() : null;

        public static byte[] ReadBytesAndSize(this NetworkReader r)
        {
            int count = r.ReadPackedInt32();
            return count < 0 ? null : r.reader.ReadBytes(count);
        }

        public static ArraySegment<byte> ReadBytesAndSizeSegment(this NetworkReader r)
        {
            byte[] bytes = r.ReadBytesAndSize();
            return bytes == null ? default : new ArraySegment<byte>(bytes);
        }

        public static Vector2 ReadVector2(this NetworkReader r) => new Vector2(r.ReadSingle(), r.ReadSingle());
        public static Vector3 ReadVector3(this NetworkReader r) => new Vector3(r.ReadSingle(), r.ReadSingle(), r.ReadSingle());
        public static Vector4 ReadVector4(this NetworkReader r) => new Vector4(r.ReadSingle(), r.ReadSingle(), r.ReadSingle(), r.ReadSingle());
        public static Vector2Int ReadVector2Int(this NetworkReader r) => new Vector2Int(r.ReadPackedInt32(), r.ReadPackedInt32());
        public static Vector3Int ReadVector3Int(this NetworkReader r) => new Vector3Int(r.ReadPackedInt32(), r.ReadPackedInt32(), r.ReadPackedInt32());

        public static Color ReadColor(this NetworkReader r)
        {
            Vector4 v = r.ReadVector4();
            return new Color(v.x, v.y, v.z, v.w);
        }

        public static Color32 ReadColor32(this NetworkReader r) => new Color32(r.ReadByte(), r.ReadByte(), r.ReadByte(), r.ReadByte());

        public static Quaternion ReadQuaternion(this NetworkReader r)
        {
            Vector4 v = r.ReadVector4();
            return new Quaternion(v.x, v.y, v.z, v.w);
        }

        public static Rect ReadRect(this NetworkReader r)
        {
            Vector4 v = r.ReadVector4();
            return new Rect(v.x, v.y, v.z, v.w);
        }

        public static Plane ReadPlane(this NetworkReader r) => new Plane(r.ReadVector3(), r.ReadSingle());
        public static Ray ReadRay(this NetworkReader r) => new Ray(r.ReadVector3(), r.ReadVector3());

        public static Matrix4x4 ReadMatrix4x4(this NetworkReader r)
        {
            var m = new Matrix4x4();
            for (int i = 0; i < 16; i++)
            {
                m[i] = r.ReadSingle();
            }
            return m;
        }

        public static Guid ReadGuid(this NetworkReader r) => new Guid(r.reader.ReadBytes(16));

        public static NetworkIdentity ReadNetworkIdentity(this NetworkReader r)
        {
            uint netId = r.ReadPackedUInt32();
            return netId != 0 && NetworkIdentity.spawned.TryGetValue(netId, out NetworkIdentity identity) ? identity : null;
        }

        public static Transform ReadTransform(this NetworkReader r)
        {
            NetworkIdentity identity = r.ReadNetworkIdentity();
            return identity == null ? null : identity.transform;
        }

        public static GameObject ReadGameObject(this NetworkReader r)
        {
            NetworkIdentity identity = r.ReadNetworkIdentity();
            return identity == null ? null : identity.gameObject;
        }

        public static Uri ReadUri(this NetworkReader r)
        {
            string uri = r.ReadString();
            return uri == null ? null : new Uri(uri);
        }

        public static T[] ReadArray<T>(this NetworkReader r)
        {
            int count = r.ReadPackedInt32();
            if (count < 0)
            {
                return null;
            }
            var array = new T[count];
            for (int i = 0; i < count; i++)
            {
                array[i] = Reader<T>.read(r);
            }
            return array;
        }
    }

    public enum SceneOperation : byte
    {
        Normal,
        LoadAdditive,
        UnloadAdditive
    }

    public struct ErrorMessage
    {
        public byte value;
    }

    public struct ReadyMessage
    {
    }

    public struct NotReadyMessage
    {
    }

    public struct AddPlayerMessage
    {
    }

    public struct DisconnectMessage
    {
    }

    public struct ConnectMessage
    {
    }

    public struct SceneMessage
    {
        public string sceneName;
        public SceneOperation sceneOperation;
        public bool customHandling;
    }

    public struct CommandMessage
    {
        public uint netId;
        public int componentIndex;
        public int functionHash;
        public ArraySegment<byte> payload;
    }

    public struct RpcMessage
    {
        public uint netId;
        public int componentIndex;
        public int functionHash;
        public ArraySegment<byte> payload;
    }

    public struct SpawnMessage
    {
        public uint netId;
        public bool isLocalPlayer;
        public bool isOwner;
        public ulong sceneId;
        public Guid assetId;
        public Vector3 position;
        public Quaternion rotation;
        public Vector3 scale;
        public ArraySegment<byte> payload;
    }

    public struct ObjectSpawnStartedMessage
    {
    }

    public struct ObjectSpawnFinishedMessage
    {
    }

    public struct ObjectDestroyMessage
    {
        public uint netId;
    }

    public struct ObjectHideMessage
    {
        public uint netId;
    }

    public struct UpdateVarsMessage
    {
        public uint netId;
        public ArraySegment<byte> payload;
    }

    public struct NetworkPingMessage
    {
        public double clientTime;
    }

    public struct NetworkPongMessage
    {
        public double clientTime;
        public double serverTime;
    }
}
