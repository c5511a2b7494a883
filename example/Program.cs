// The start: does the engine's part of loading the first scene (the main camera, an EventSystem and
// one GameObject with InitGame), then runs the stand-in player on the commands typed on standard
// input (shared/STANDIN.md lists them).
using System;
using UnityEngine;
using UnityEngine.EventSystems;

var camera = new GameObject("Main Camera") { tag = "MainCamera" };
camera.transform.localPosition = new Vector3(0, 0, -10);
camera.AddComponent<Camera>();
new GameObject("EventSystem").AddComponent<EventSystem>();
new GameObject("InitGame").AddComponent<InitGame>();
EnginePlayer.RunCommands(Console.In, Console.Out);
