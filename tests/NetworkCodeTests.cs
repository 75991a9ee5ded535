/*
 * Checks that Mirror's generated reader and writer slots, once InitReadWriters fills them, return
 * what was written for game tasks with object references, spawn and scene messages, and arrays.
 * Each value goes through RoundTrip, which writes it to bytes and reads those bytes back. The test
 * then compares field by field or by value.
 */
using System;
using Mirror;
using UnityEngine;
using Xunit;

/// <summary>
/// Sharing the "Scene" collection with ScriptRuleTests makes xUnit run these classes one after
/// another, never in parallel.
/// </summary>
[Collection("Scene")]
public class NetworkCodeTests
{
    /// <summary>
    /// Reads from a fresh NetworkReader over a copy of the written bytes, so nothing from the
    /// writer's state can reach the result.
    /// </summary>
    static T RoundTrip<T>(T value)
    {
        var writer = new NetworkWriter();
        Writer<T>.write(writer, value);
        return Reader<T>.read(new NetworkReader(writer.ToArray()));
    }

    // Every slot filled by InitReadWriters reads back what it wrote.
    [Fact]
    public void MessagesTasksAndArraysComeBack()
    {
        GeneratedNetworkCode.InitReadWriters();
        var door = new GameObject("Door", typeof(NetworkIdentity));
        // The server is started before the round trip, and the test expects the door to come back
        // as the very same instance.
        new GameObject("NetworkManager", typeof(NetworkManager)).GetComponent<NetworkManager>().StartServer();
        var task = new Task { TaskName = "AdjustValve", TaskDescription = "Adjust the valve", TaskActive = true, TaskLength = 3, FinishedParts = 2, AllObjects = new[] { door, null }, PartiallyFinished = true };

        Task[] tasks = RoundTrip(new[] { null, task });

        Assert.Null(tasks[0]);
        Assert.Equal(("AdjustValve", "Adjust the valve", true, 3, 2, false, true), (tasks[1].TaskName, tasks[1].TaskDescription, tasks[1].TaskActive, tasks[1].TaskLength, tasks[1].FinishedParts, tasks[1].CompletelyFinished, tasks[1].PartiallyFinished));
        Assert.Same(door, tasks[1].AllObjects[0]);
        Assert.Null(tasks[1].AllObjects[1]);

        // sceneId takes the largest ulong to test the top of its range, and isOwner is left at its
        // default so that default must survive too.
        var spawn = new SpawnMessage { netId = 10, isLocalPlayer = true, sceneId = ulong.MaxValue, assetId = Guid.NewGuid(), position = new Vector3(1, 2, 3), rotation = Quaternion.Euler(0, 90, 0), scale = Vector3.one, payload = new ArraySegment<byte>(new byte[] { 7, 8 }) };
        SpawnMessage spawnBack = RoundTrip(spawn);
        Assert.Equal((spawn.netId, spawn.isLocalPlayer, spawn.isOwner, spawn.sceneId, spawn.assetId), (spawnBack.netId, spawnBack.isLocalPlayer, spawnBack.isOwner, spawnBack.sceneId, spawnBack.assetId));
        Assert.Equal((spawn.position, spawn.rotation, spawn.scale), (spawnBack.position, spawnBack.rotation, spawnBack.scale));
        Assert.Equal(new byte[] { 7, 8 }, spawnBack.payload.ToArray());

        var scene = new SceneMessage { sceneName = "Ship", sceneOperation = SceneOperation.UnloadAdditive, customHandling = true };
        Assert.Equal(scene, RoundTrip(scene));
        // A null array must come back as null, not as an empty array.
        Assert.Null(RoundTrip<int[]>(null));
        Assert.Null(RoundTrip<string[]>(null));
        // -1 and 300 cover a negative value and one that does not fit in a byte.
        Assert.Equal(new[] { -1, 300 }, RoundTrip(new[] { -1, 300 }));
    }
}
