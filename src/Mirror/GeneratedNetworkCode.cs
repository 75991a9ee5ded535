/*
 * Turns Mirror's built-in network messages and the game's Task type into bytes and back, with one
 * static writer and one static reader per type. Each _Write_ method emits its fields in a fixed
 * order, and the matching _Read_ method consumes them in that same order, so the two must always
 * change together. InitReadWriters stores every pair in the generic Writer<T>.write and
 * Reader<T>.read slots before the first scene loads. That is how generic serialization and the
 * array helpers find the code for each type. Composite methods call smaller ones: SceneMessage
 * uses SceneOperation, and Task uses the GameObject array pair.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Mirror;
using UnityEngine;
namespace Mirror {
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    public static class GeneratedNetworkCode
    {
        // Read<ErrorMessage> (static method)
        public static ErrorMessage _Read_ErrorMessage(NetworkReader reader)
        {
            // The whole body is one byte, read back exactly as _Write_ErrorMessage wrote it.
            return new ErrorMessage
            {
                value = reader.ReadByte()
            };
        }

        // Write<ErrorMessage> (static method)
        public static void _Write_ErrorMessage(NetworkWriter writer, ErrorMessage value)
        {
            // Writes only the byte field. If a field is added here, add the same field at the same
            // position in _Read_ErrorMessage.
            writer.WriteByte(value.value);
        }

        // Read<ReadyMessage> (static method)
        public static ReadyMessage _Read_ReadyMessage(NetworkReader reader)
        {
            // The message has no fields, so nothing is read and a default-valued struct comes
            // back. The reader's position does not move.
            return new ReadyMessage
            {
            };
        }

        // Write<ReadyMessage> (static method)
        public static void _Write_ReadyMessage(NetworkWriter writer, ReadyMessage value)
        {
        }

        // Read<NotReadyMessage> (static method)
        public static NotReadyMessage _Read_NotReadyMessage(NetworkReader reader)
        {
            // The body is empty here too: the paired writer emits zero bytes, so this reads none.
            return new NotReadyMessage
            {
            };
        }

        // Write<NotReadyMessage> (static method)
        public static void _Write_NotReadyMessage(NetworkWriter writer, NotReadyMessage value)
        {
        }

        // Read<AddPlayerMessage> (static method)
        public static AddPlayerMessage _Read_AddPlayerMessage(NetworkReader reader)
        {
            // Nothing travels on the wire. Any data a player needs would have to be added to both
            // this reader and _Write_AddPlayerMessage.
            return new AddPlayerMessage
            {
            };
        }

        // Write<AddPlayerMessage> (static method)
        public static void _Write_AddPlayerMessage(NetworkWriter writer, AddPlayerMessage value)
        {
        }

        // Read<DisconnectMessage> (static method)
        public static DisconnectMessage _Read_DisconnectMessage(NetworkReader reader)
        {
            // No bytes are read, which matches the empty _Write_DisconnectMessage.
            return new DisconnectMessage
            {
            };
        }

        // Write<DisconnectMessage> (static method)
        public static void _Write_DisconnectMessage(NetworkWriter writer, DisconnectMessage value)
        {
        }

        // Read<ConnectMessage> (static method)
        public static ConnectMessage _Read_ConnectMessage(NetworkReader reader)
        {
            // An empty reader for an empty writer, so a connect message adds no body bytes.
            return new ConnectMessage
            {
            };
        }

        // Write<ConnectMessage> (static method)
        public static void _Write_ConnectMessage(NetworkWriter writer, ConnectMessage value)
        {
        }

        // Read<SceneMessage> (static method)
        public static SceneMessage _Read_SceneMessage(NetworkReader reader)
        {
            // C# evaluates object initializer members top to bottom, so these three lines set the
            // wire order: name, then operation byte, then the customHandling flag. Swapping any
            // two of them would misread every value after that point.
            return new SceneMessage
            {
                sceneName = reader.ReadString(),
                sceneOperation = _Read_SceneOperation(reader),
                customHandling = reader.ReadBoolean()
            };
        }

        // Read<SceneOperation> (static method)
        public static SceneOperation _Read_SceneOperation(NetworkReader reader)
        {
            // The enum travels as one byte and is cast straight back. C# enum casts are unchecked,
            // so any byte converts without error, including one that matches no declared member.
            return (SceneOperation)reader.ReadByte();
        }

        // Write<SceneMessage> (static method)
        public static void _Write_SceneMessage(NetworkWriter writer, SceneMessage value)
        {
            // Name first, operation second, flag last: _Read_SceneMessage depends on this exact
            // sequence.
            writer.WriteString(value.sceneName);
            // Goes through the enum writer, so the operation takes one byte, the same width
            // _Read_SceneOperation consumes.
            _Write_SceneOperation(writer, value.sceneOperation);
            writer.WriteBoolean(value.customHandling);
        }

        // Write<SceneOperation> (static method)
        public static void _Write_SceneOperation(NetworkWriter writer, SceneOperation value)
        {
            // Narrows the enum to a byte. A member whose underlying value is above 255 would lose
            // its high bits, so round trips only hold while every member stays within byte range.
            writer.WriteByte((byte)value);
        }

        // Read<CommandMessage> (static method)
        public static CommandMessage _Read_CommandMessage(NetworkReader reader)
        {
            // Mirrors _Write_CommandMessage: netId as packed unsigned, componentIndex and
            // functionHash as packed signed, then the size-prefixed payload.
            return new CommandMessage
            {
                netId = reader.ReadPackedUInt32(),
                componentIndex = reader.ReadPackedInt32(),
                functionHash = reader.ReadPackedInt32(),
                payload = reader.ReadBytesAndSizeSegment()
            };
        }

        // Write<CommandMessage> (static method)
        public static void _Write_CommandMessage(NetworkWriter writer, CommandMessage value)
        {
            // Packed encoding lets small ids and indexes take fewer bytes than a fixed-width int.
            // The reader must use the packed variants as well, or every later field shifts.
            writer.WritePackedUInt32(value.netId);
            writer.WritePackedInt32(value.componentIndex);
            writer.WritePackedInt32(value.functionHash);
            // The size goes in front of the payload, which is how the reader knows where the
            // payload ends.
            writer.WriteBytesAndSizeSegment(value.payload);
        }

        // Read<RpcMessage> (static method)
        public static RpcMessage _Read_RpcMessage(NetworkReader reader)
        {
            // Same four-field layout as _Read_CommandMessage. A change to one message's layout
            // does not carry over to the other, because each has its own pair of methods.
            return new RpcMessage
            {
                netId = reader.ReadPackedUInt32(),
                componentIndex = reader.ReadPackedInt32(),
                functionHash = reader.ReadPackedInt32(),
                payload = reader.ReadBytesAndSizeSegment()
            };
        }

        // Write<RpcMessage> (static method)
        public static void _Write_RpcMessage(NetworkWriter writer, RpcMessage value)
        {
            // The order must match _Read_RpcMessage: netId, componentIndex, functionHash, payload.
            writer.WritePackedUInt32(value.netId);
            writer.WritePackedInt32(value.componentIndex);
            writer.WritePackedInt32(value.functionHash);
            writer.WriteBytesAndSizeSegment(value.payload);
        }

        // Read<SpawnMessage> (static method)
        public static SpawnMessage _Read_SpawnMessage(NetworkReader reader)
        {
            // The nine values are read strictly in the order _Write_SpawnMessage emits them. The
            // payload must stay last because it is length-prefixed and holds the variable part.
            return new SpawnMessage
            {
                netId = reader.ReadPackedUInt32(),
                isLocalPlayer = reader.ReadBoolean(),
                isOwner = reader.ReadBoolean(),
                sceneId = reader.ReadPackedUInt64(),
                assetId = reader.ReadGuid(),
                position = reader.ReadVector3(),
                rotation = reader.ReadQuaternion(),
                scale = reader.ReadVector3(),
                payload = reader.ReadBytesAndSizeSegment()
            };
        }

        // Write<SpawnMessage> (static method)
        public static void _Write_SpawnMessage(NetworkWriter writer, SpawnMessage value)
        {
            // sceneId uses the packed 64-bit form, while netId uses the packed 32-bit form. Their
            // readers must match those widths exactly.
            writer.WritePackedUInt32(value.netId);
            writer.WriteBoolean(value.isLocalPlayer);
            writer.WriteBoolean(value.isOwner);
            writer.WritePackedUInt64(value.sceneId);
            // assetId goes through the Guid writer and is read back with ReadGuid.
            writer.WriteGuid(value.assetId);
            // Position, rotation and scale go out as Vector3, Quaternion, Vector3. Swapping
            // position and scale would still parse, because both are Vector3, but the two values
            // would silently trade places.
            writer.WriteVector3(value.position);
            writer.WriteQuaternion(value.rotation);
            writer.WriteVector3(value.scale);
            // The size-prefixed payload is written last, matching the final read in
            // _Read_SpawnMessage.
            writer.WriteBytesAndSizeSegment(value.payload);
        }

        // Read<ObjectSpawnStartedMessage> (static method)
        public static ObjectSpawnStartedMessage _Read_ObjectSpawnStartedMessage(NetworkReader reader)
        {
            // Empty on the wire, like the matching writer.
            return new ObjectSpawnStartedMessage
            {
            };
        }

        // Write<ObjectSpawnStartedMessage> (static method)
        public static void _Write_ObjectSpawnStartedMessage(NetworkWriter writer, ObjectSpawnStartedMessage value)
        {
        }

        // Read<ObjectSpawnFinishedMessage> (static method)
        public static ObjectSpawnFinishedMessage _Read_ObjectSpawnFinishedMessage(NetworkReader reader)
        {
            // No fields, so no bytes are read.
            return new ObjectSpawnFinishedMessage
            {
            };
        }

        // Write<ObjectSpawnFinishedMessage> (static method)
        public static void _Write_ObjectSpawnFinishedMessage(NetworkWriter writer, ObjectSpawnFinishedMessage value)
        {
        }

        // Read<ObjectDestroyMessage> (static method)
        public static ObjectDestroyMessage _Read_ObjectDestroyMessage(NetworkReader reader)
        {
            // Only the object's netId is carried, packed as in the other messages.
            return new ObjectDestroyMessage
            {
                netId = reader.ReadPackedUInt32()
            };
        }

        // Write<ObjectDestroyMessage> (static method)
        public static void _Write_ObjectDestroyMessage(NetworkWriter writer, ObjectDestroyMessage value)
        {
            // Must stay a packed UInt32 to match ReadPackedUInt32 in the reader.
            writer.WritePackedUInt32(value.netId);
        }

        // Read<ObjectHideMessage> (static method)
        public static ObjectHideMessage _Read_ObjectHideMessage(NetworkReader reader)
        {
            // Same single-field shape as ObjectDestroyMessage, so the bytes of the two bodies are
            // identical. Only the message type differs.
            return new ObjectHideMessage
            {
                netId = reader.ReadPackedUInt32()
            };
        }

        // Write<ObjectHideMessage> (static method)
        public static void _Write_ObjectHideMessage(NetworkWriter writer, ObjectHideMessage value)
        {
            // One packed netId, matching _Read_ObjectHideMessage.
            writer.WritePackedUInt32(value.netId);
        }

        // Read<UpdateVarsMessage> (static method)
        public static UpdateVarsMessage _Read_UpdateVarsMessage(NetworkReader reader)
        {
            // netId first, then the size-prefixed payload. The payload's contents are not parsed
            // here.
            return new UpdateVarsMessage
            {
                netId = reader.ReadPackedUInt32(),
                payload = reader.ReadBytesAndSizeSegment()
            };
        }

        // Write<UpdateVarsMessage> (static method)
        public static void _Write_UpdateVarsMessage(NetworkWriter writer, UpdateVarsMessage value)
        {
            // Same two-field order that _Read_UpdateVarsMessage expects.
            writer.WritePackedUInt32(value.netId);
            writer.WriteBytesAndSizeSegment(value.payload);
        }

        // Read<NetworkPingMessage> (static method)
        public static NetworkPingMessage _Read_NetworkPingMessage(NetworkReader reader)
        {
            // clientTime is read as a full double, not a packed value.
            return new NetworkPingMessage
            {
                clientTime = reader.ReadDouble()
            };
        }

        // Write<NetworkPingMessage> (static method)
        public static void _Write_NetworkPingMessage(NetworkWriter writer, NetworkPingMessage value)
        {
            writer.WriteDouble(value.clientTime);
        }

        // Read<NetworkPongMessage> (static method)
        public static NetworkPongMessage _Read_NetworkPongMessage(NetworkReader reader)
        {
            // Two doubles, clientTime before serverTime: the first double read is always assigned
            // to clientTime.
            return new NetworkPongMessage
            {
                clientTime = reader.ReadDouble(),
                serverTime = reader.ReadDouble()
            };
        }

        // Write<NetworkPongMessage> (static method)
        public static void _Write_NetworkPongMessage(NetworkWriter writer, NetworkPongMessage value)
        {
            // Keep clientTime ahead of serverTime, or the reader will assign the two times to the
            // wrong fields.
            writer.WriteDouble(value.clientTime);
            writer.WriteDouble(value.serverTime);
        }

        /// <summary>
        /// WriteArray writes each element through Writer&lt;int&gt;.write. InitReadWriters points
        /// that slot at WritePackedInt32, so the elements go out packed.
        /// </summary>
        public static void _Write_int___(NetworkWriter writer, int[] value)
        {
            writer.WriteArray(value);
        }

        public static int[] _Read_int___(NetworkReader reader)
        {
            // Elements are decoded by Reader<int>.read, which is the packed reader, so this pairs
            // with _Write_int___.
            return reader.ReadArray<int>();
        }

        /// <summary>
        /// Each element is written by Writer&lt;Task&gt;.write, which InitReadWriters sets to
        /// _Write_Task. A null element is therefore encoded by that method's presence flag.
        /// </summary>
        public static void _Write_Task__(NetworkWriter writer, Task[] value)
        {
            writer.WriteArray(value);
        }

        public static void _Write_Task(NetworkWriter writer, Task value)
        {
            // A leading boolean marks presence. Example: a null Task writes a single false and
            // nothing more, and _Read_Task answers that by returning null without reading further.
            if (value == null)
            {
                writer.WriteBoolean(false);
            }
            else
            {
                writer.WriteBoolean(true);
                // Eight fields follow the flag in this fixed order, and _Read_Task assigns them in
                // the same order. A new field must go at the same position in both methods.
                writer.WriteString(value.TaskName);
                writer.WriteString(value.TaskDescription);
                writer.WriteBoolean(value.TaskActive);
                // TaskLength and FinishedParts are packed ints, read back with ReadPackedInt32.
                writer.WritePackedInt32(value.TaskLength);
                writer.WritePackedInt32(value.FinishedParts);
                // The object array goes through the GameObject[] writer, so each element uses the
                // GameObject writer registered in InitReadWriters.
                _Write_GameObject___(writer, value.AllObjects);
                // The two completion flags come after the variable-length array. They land in the
                // right place only if the reader consumes that array exactly.
                writer.WriteBoolean(value.CompletelyFinished);
                writer.WriteBoolean(value.PartiallyFinished);
            }
        }

        public static void _Write_GameObject___(NetworkWriter writer, GameObject[] value)
        {
            // How each element is encoded comes from Writer<GameObject>.write, which is set to
            // WriteGameObject.
            writer.WriteArray(value);
        }

        public static Task[] _Read_Task__(NetworkReader reader)
        {
            // Each element is decoded by Reader<Task>.read, which is _Read_Task. Entries written
            // as a false flag therefore come back as null.
            return reader.ReadArray<Task>();
        }

        public static Task _Read_Task(NetworkReader reader)
        {
            // False means the writer saw null and wrote nothing else for this Task. Returning here
            // keeps the reader aligned with the next value.
            if (!reader.ReadBoolean()) {
                return null;
            }

            Task value;

            // Task must have an accessible parameterless constructor; its fields are filled one by
            // one after that.
            value = new Task();
            // Example: a Task written with TaskActive true, TaskLength 3 and FinishedParts 1 reads
            // back as those same values only because each line consumes the next item in the
            // writer's order.
            value.TaskName = reader.ReadString();
            value.TaskDescription = reader.ReadString();
            value.TaskActive = reader.ReadBoolean();
            value.TaskLength = reader.ReadPackedInt32();
            value.FinishedParts = reader.ReadPackedInt32();
            // The whole array is consumed before the two flags, mirroring _Write_Task.
            value.AllObjects = _Read_GameObject___(reader);
            value.CompletelyFinished = reader.ReadBoolean();
            value.PartiallyFinished = reader.ReadBoolean();

            return value;
        }

        public static GameObject[] _Read_GameObject___(NetworkReader reader)
        {
            // Each element goes through Reader<GameObject>.read, which InitReadWriters sets to
            // ReadGameObject.
            return reader.ReadArray<GameObject>();
        }

        public static void _Write_System_String__(NetworkWriter writer, string[] value)
        {
            // String elements use Writer<string>.write, which is WriteString.
            writer.WriteArray(value);
        }

        public static string[] _Read_System_String__(NetworkReader reader)
        {
            // Elements are read with Reader<string>.read, which is ReadString, matching the writer
            // above.
            return reader.ReadArray<string>();
        }

        /// <summary>
        /// Unity calls this method before the first scene loads, so the slots are filled before any
        /// scene object can serialize.
        /// </summary>
        [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
        public static void InitReadWriters()
        {
            // Each closed generic type has its own static slot, so Writer<byte>.write and
            // Writer<int>.write are separate fields. A generic write of type T goes through T's
            // slot.
            Writer<byte>.write = NetworkWriterExtensions.WriteByte;
            Writer<sbyte>.write = NetworkWriterExtensions.WriteSByte;
            Writer<char>.write = NetworkWriterExtensions.WriteChar;
            Writer<bool>.write = NetworkWriterExtensions.WriteBoolean;
            Writer<ushort>.write = NetworkWriterExtensions.WriteUInt16;
            Writer<short>.write = NetworkWriterExtensions.WriteInt16;
            Writer<float>.write = NetworkWriterExtensions.WriteSingle;
            Writer<double>.write = NetworkWriterExtensions.WriteDouble;
            Writer<decimal>.write = NetworkWriterExtensions.WriteDecimal;
            Writer<string>.write = NetworkWriterExtensions.WriteString;
            Writer<byte[]>.write = NetworkWriterExtensions.WriteBytesAndSize;
            Writer<ArraySegment<byte>>.write = NetworkWriterExtensions.WriteBytesAndSizeSegment;
            // int, uint, long and ulong map to the packed writers. Any generic write of these
            // types therefore uses the variable-length form, matching the explicit WritePacked
            // calls above.
            Writer<int>.write = NetworkWriterExtensions.WritePackedInt32;
            Writer<uint>.write = NetworkWriterExtensions.WritePackedUInt32;
            Writer<long>.write = NetworkWriterExtensions.WritePackedInt64;
            Writer<ulong>.write = NetworkWriterExtensions.WritePackedUInt64;
            Writer<Vector2>.write = NetworkWriterExtensions.WriteVector2;
            Writer<Vector3>.write = NetworkWriterExtensions.WriteVector3;
            Writer<Vector4>.write = NetworkWriterExtensions.WriteVector4;
            Writer<Vector2Int>.write = NetworkWriterExtensions.WriteVector2Int;
            Writer<Vector3Int>.write = NetworkWriterExtensions.WriteVector3Int;
            Writer<Color>.write = NetworkWriterExtensions.WriteColor;
            Writer<Color32>.write = NetworkWriterExtensions.WriteColor32;
            Writer<Quaternion>.write = NetworkWriterExtensions.WriteQuaternion;
            Writer<Rect>.write = NetworkWriterExtensions.WriteRect;
            Writer<Plane>.write = NetworkWriterExtensions.WritePlane;
            Writer<Ray>.write = NetworkWriterExtensions.WriteRay;
            Writer<Matrix4x4>.write = NetworkWriterExtensions.WriteMatrix4x4;
            Writer<Guid>.write = NetworkWriterExtensions.WriteGuid;
            Writer<Transform>.write = NetworkWriterExtensions.WriteTransform;
            Writer<GameObject>.write = NetworkWriterExtensions.WriteGameObject;
            Writer<NetworkIdentity>.write = NetworkWriterExtensions.WriteNetworkIdentity;
            Writer<Uri>.write = NetworkWriterExtensions.WriteUri;
            // Message writers are registered after the built-in types. A type with no assignment
            // here keeps a null slot for generic writes.
            Writer<ErrorMessage>.write = _Write_ErrorMessage;
            Writer<ReadyMessage>.write = _Write_ReadyMessage;
            Writer<NotReadyMessage>.write = _Write_NotReadyMessage;
            Writer<AddPlayerMessage>.write = _Write_AddPlayerMessage;
            Writer<DisconnectMessage>.write = _Write_DisconnectMessage;
            Writer<ConnectMessage>.write = _Write_ConnectMessage;
            Writer<SceneMessage>.write = _Write_SceneMessage;
            Writer<SceneOperation>.write = _Write_SceneOperation;
            Writer<CommandMessage>.write = _Write_CommandMessage;
            Writer<RpcMessage>.write = _Write_RpcMessage;
            Writer<SpawnMessage>.write = _Write_SpawnMessage;
            Writer<ObjectSpawnStartedMessage>.write = _Write_ObjectSpawnStartedMessage;
            Writer<ObjectSpawnFinishedMessage>.write = _Write_ObjectSpawnFinishedMessage;
            Writer<ObjectDestroyMessage>.write = _Write_ObjectDestroyMessage;
            Writer<ObjectHideMessage>.write = _Write_ObjectHideMessage;
            Writer<UpdateVarsMessage>.write = _Write_UpdateVarsMessage;
            Writer<NetworkPingMessage>.write = _Write_NetworkPingMessage;
            Writer<NetworkPongMessage>.write = _Write_NetworkPongMessage;
            // Array writers look up their element slots each time they run, so the order of
            // registration inside this method does not matter.
            Writer<int[]>.write = _Write_int___;
            Writer<Task[]>.write = _Write_Task__;
            Writer<Task>.write = _Write_Task;
            Writer<GameObject[]>.write = _Write_GameObject___;
            Writer<string[]>.write = _Write_System_String__;
            // Readers mirror the writer list, one per type. A type registered on only one side
            // could be written but not read back, or the other way round.
            Reader<byte>.read = NetworkReaderExtensions.ReadByte;
            Reader<sbyte>.read = NetworkReaderExtensions.ReadSByte;
            Reader<char>.read = NetworkReaderExtensions.ReadChar;
            Reader<bool>.read = NetworkReaderExtensions.ReadBoolean;
            Reader<short>.read = NetworkReaderExtensions.ReadInt16;
            Reader<ushort>.read = NetworkReaderExtensions.ReadUInt16;
            // The integer readers are the packed ones, to match the packed integer writers.
            Reader<int>.read = NetworkReaderExtensions.ReadPackedInt32;
            Reader<uint>.read = NetworkReaderExtensions.ReadPackedUInt32;
            Reader<long>.read = NetworkReaderExtensions.ReadPackedInt64;
            Reader<ulong>.read = NetworkReaderExtensions.ReadPackedUInt64;
            Reader<float>.read = NetworkReaderExtensions.ReadSingle;
            Reader<double>.read = NetworkReaderExtensions.ReadDouble;
            Reader<decimal>.read = NetworkReaderExtensions.ReadDecimal;
            Reader<string>.read = NetworkReaderExtensions.ReadString;
            Reader<byte[]>.read = NetworkReaderExtensions.ReadBytesAndSize;
            Reader<ArraySegment<byte>>.read = NetworkReaderExtensions.ReadBytesAndSizeSegment;
            Reader<Vector2>.read = NetworkReaderExtensions.ReadVector2;
            Reader<Vector3>.read = NetworkReaderExtensions.ReadVector3;
            Reader<Vector4>.read = NetworkReaderExtensions.ReadVector4;
            Reader<Vector2Int>.read = NetworkReaderExtensions.ReadVector2Int;
            Reader<Vector3Int>.read = NetworkReaderExtensions.ReadVector3Int;
            Reader<Color>.read = NetworkReaderExtensions.ReadColor;
            Reader<Color32>.read = NetworkReaderExtensions.ReadColor32;
            Reader<Quaternion>.read = NetworkReaderExtensions.ReadQuaternion;
            Reader<Rect>.read = NetworkReaderExtensions.ReadRect;
            Reader<Plane>.read = NetworkReaderExtensions.ReadPlane;
            Reader<Ray>.read = NetworkReaderExtensions.ReadRay;
            Reader<Matrix4x4>.read = NetworkReaderExtensions.ReadMatrix4x4;
            Reader<Guid>.read = NetworkReaderExtensions.ReadGuid;
            Reader<Transform>.read = NetworkReaderExtensions.ReadTransform;
            Reader<GameObject>.read = NetworkReaderExtensions.ReadGameObject;
            Reader<NetworkIdentity>.read = NetworkReaderExtensions.ReadNetworkIdentity;
            Reader<Uri>.read = NetworkReaderExtensions.ReadUri;
            // The message readers pair one-for-one with the message writers assigned above.
            Reader<ErrorMessage>.read = _Read_ErrorMessage;
            Reader<ReadyMessage>.read = _Read_ReadyMessage;
            Reader<NotReadyMessage>.read = _Read_NotReadyMessage;
            Reader<AddPlayerMessage>.read = _Read_AddPlayerMessage;
            Reader<DisconnectMessage>.read = _Read_DisconnectMessage;
            Reader<ConnectMessage>.read = _Read_ConnectMessage;
            Reader<SceneMessage>.read = _Read_SceneMessage;
            Reader<SceneOperation>.read = _Read_SceneOperation;
            Reader<CommandMessage>.read = _Read_CommandMessage;
            Reader<RpcMessage>.read = _Read_RpcMessage;
            Reader<SpawnMessage>.read = _Read_SpawnMessage;
            Reader<ObjectSpawnStartedMessage>.read = _Read_ObjectSpawnStartedMessage;
            Reader<ObjectSpawnFinishedMessage>.read = _Read_ObjectSpawnFinishedMessage;
            Reader<ObjectDestroyMessage>.read = _Read_ObjectDestroyMessage;
            Reader<ObjectHideMessage>.read = _Read_ObjectHideMessage;
            Reader<UpdateVarsMessage>.read = _Read_UpdateVarsMessage;
            Reader<NetworkPingMessage>.read = _Read_NetworkPingMessage;
            Reader<NetworkPongMessage>.read = _Read_NetworkPongMessage;
            // The array and Task readers complete the pairs, so arrays of these types round-trip
            // through the generic slots.
            Reader<int[]>.read = _Read_int___;
            Reader<Task[]>.read = _Read_Task__;
            Reader<Task>.read = _Read_Task;
            Reader<GameObject[]>.read = _Read_GameObject___;
            Reader<string[]>.read = _Read_System_String__;
        }
    }
}
