// Stands in for the device side's UnitySendMessage: what a plugin's native code answers arrives on a later frame.
using System;
using System.Collections.Generic;
using UnityEngine;

internal class NativeMessages : MonoBehaviour
{
    static NativeMessages pump;

    static readonly Queue<Action> queue = new Queue<Action>();

    /// <summary>Runs the answer during the next frame's Update, as a message from native code would.</summary>
    public static void Send(Action answer)
    {
        if (pump == null)
        {
            // A pump gone with the world it served (the engine was reset) takes its undelivered answers along.
            queue.Clear();
            GameObject carrier = new GameObject("NativeMessages");
            DontDestroyOnLoad(carrier);
            pump = carrier.AddComponent<NativeMessages>();
        }
        queue.Enqueue(answer);
    }

    void Update()
    {
        // Answers sent while these run wait for the frame after.
        for (int count = queue.Count; count > 0; count--)
            queue.Dequeue()();
    }
}
