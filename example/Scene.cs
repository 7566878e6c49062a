// The host's part: builds the scene of shared/JOBS.md in code, as the scene file would, plays the
// WAV file given as an argument, if any, and steps the scene at 50 frames a second, a line of
// standard input a step: FRAMES [KEY ...] holds those keys for that many frames. After each line
// it prints what the scene shows.
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Scene
{
    public static void Main(string[] args)
    {
        // Build must run before Play, because Build calls Host.Reset, which sets Time.time to 0
        // and clears any sound already playing.
        Build();
        if (args.Length > 0) Play(File.ReadAllBytes(args[0]));
        // Each input line such as "25 w e" holds the keys w and e for 25 frames, which is half a
        // second.
        for (string line; (line = Console.ReadLine()) != null;)
        {
            // With RemoveEmptyEntries, a blank line or a line of only spaces gives no words and is
            // skipped. A first word that is not an integer makes int.Parse throw.
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            Run(int.Parse(words[0]), words[1..]);
            Console.WriteLine($"t = {Time.time:F2} s");
            // The listing covers only objects in the live scene, so prefabs such as the effects
            // and the bomb never show.
            foreach (var o in GameObject.live)
            {
                var rend = o.GetComponent<Renderer>();
                Console.WriteLine($"  {o.name} [{o.tag}] at {o.transform.position} rotation {o.transform.rotation}"
                    + (rend == null ? "" : $" colour {rend.material.color} offset {rend.material.mainTextureOffset}"));
            }
            if (SceneManager.loaded != null) Console.WriteLine($"scene asked for: {SceneManager.loaded}");
        }
    }

    public static void Run(int frames, params string[] keys)
    {
        // Each call advances Time.time by 0.02 s, so Run(50) is one second.
        for (int i = 0; i < frames; i++) Host.Step(0.02f, keys);
    }

    // A WAV file of 16-bit PCM, mono or stereo.
    static void Play(byte[] wav)
    {
        int channels = 1, rate = 44100;
        // The walk starts at 12, past the RIFF header. Each chunk has a 4-byte id and a 4-byte
        // size, and the next chunk starts 8 + size bytes later.
        for (int at = 12; at + 8 <= wav.Length; at += 8 + BitConverter.ToInt32(wav, at + 4))
        {
            string chunk = System.Text.Encoding.ASCII.GetString(wav, at, 4);
            if (chunk == "fmt ")
            {
                // In a WAV file the fmt chunk holds the channel count 10 bytes after the chunk
                // start and the sample rate 12 bytes after it. If no fmt chunk comes before data,
                // mono at 44100 Hz is assumed.
                channels = BitConverter.ToInt16(wav, at + 10);
                rate = BitConverter.ToInt32(wav, at + 12);
            }
            if (chunk != "data") continue;
            var samples = new float[channels][];
            for (int c = 0; c < channels; c++)
            {
                // The data size is in bytes, at 2 bytes per 16-bit sample, split over the
                // channels. For example, 8000 bytes in stereo give 2000 samples a channel.
                samples[c] = new float[BitConverter.ToInt32(wav, at + 4) / 2 / channels];
                // Samples are interleaved, so sample i of channel c lies 2 * (i * channels + c)
                // bytes into the data. Dividing by 32768 scales -32768..32767 to -1..just under 1.
                for (int i = 0; i < samples[c].Length; i++) samples[c][i] = BitConverter.ToInt16(wav, at + 8 + 2 * (i * channels + c)) / 32768f;
            }
            AudioListener.Play(samples, rate);
        }
    }

    public static void Build()
    {
        // Reset empties the scene first, so a second Build does not stack a second scene on the
        // first.
        Host.Reset();
        // The effects are prefabs, kept out of the scene and cloned only when used.
        var bumm = Effect("bumm");
        var eff = Effect("eff");
        var death = Effect("death effect");

        var one = Player("player one", -3);
        var megegygamer = one.AddComponent<megegygamer>();
        megegygamer.bomb = Bomb("bim4", bumm, eff);
        megegygamer.deathEffect = death;
        var two = Player("player two", 3);
        var egygamer2 = two.AddComponent<egygamer2>();
        egygamer2.bomb = Bomb("bim", bumm, eff);
        egygamer2.deathEffect = death;

        new GameObject("game controller").AddComponent<GameController>();
        new GameObject("wall").AddComponent<felugrovedofal>();
        var cylinder = Thing("cylinder", "Untagged", 0, 0, 10);
        cylinder.AddComponent<Renderer>();
        var scroll = cylinder.AddComponent<Cilindertexturerotate>();
        scroll.speed = 0.5f;
        scroll.speedx = 0.1f;

        var brick = Thing("brick", "Untagged", 0, 2, 10);
        var visualizer = brick.AddComponent<musicvisualizer>();
        visualizer.brick = brick.transform;
        visualizer.lineX = 10;
        visualizer.lineY = 20;
        visualizer.lineZ = 30;

        Thing("colour bar", "Untagged", 10, 0, 0).AddComponent<colorizer>();
        // Colliders are boxes 1 unit a side, so the cube at z 0.5 overlaps the colour bar at z 0
        // (gap 0.5 < 1). The fal wall at z 3 stays clear of the bar unless it is moved.
        Thing("cube", "kocka", 10, 0, 0.5f).AddComponent<Renderer>();
        Thing("fal wall", "fal", 10, 0, 3).AddComponent<Renderer>();
        Thing("small colour bar", "Untagged", 14, 0, 0).AddComponent<minicolorizer>();
        // The small cube overlaps the small colour bar at x 14 in the same way as the cube
        // overlaps the bar at x 10.
        Thing("small cube", "kocka", 14, 0, 0.5f).AddComponent<Renderer>();
    }

    // An object in the scene, or a prefab, with a Collider.
    static GameObject Thing(string name, string tag, float x, float y, float z, bool prefab = false)
    {
        // With prefab set, the object is never added to the live scene, so it is neither stepped
        // nor found by tag until cloned.
        var thing = new GameObject(name, prefab) { tag = tag };
        thing.transform.position = new Vector3(x, y, z);
        thing.AddComponent<Collider>();
        return thing;
    }

    static GameObject Player(string name, float x)
    {
        var player = Thing(name, "Player", x, 0.812f, 0);
        player.AddComponent<Rigidbody>();
        player.AddComponent<Renderer>();
        return player;
    }

    static GameObject Effect(string name)
    {
        var effect = new GameObject(name, true);
        effect.AddComponent<effectclear>();
        return effect;
    }

    // Rockets clear after 0.3 s, so they fly 3 units; their tag says whom they kill.
    static GameObject Bomb(string rocketTag, GameObject bumm, GameObject eff)
    {
        // The rocket is a prefab at the origin; cloning it gives the clone a position and
        // rotation.
        var rocket = Thing("rocket", rocketTag, 0, 0, 0, true);
        rocket.AddComponent<effectclear>().myTimer = 0.3f;
        var bomb = new GameObject("bomb", true).AddComponent<bombscript>();
        bomb.rocket = rocket.AddComponent<Rigidbody>();
        bomb.bumm = bumm;
        bomb.eff = eff;
        return bomb.gameObject;
    }
}
