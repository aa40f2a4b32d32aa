// The start: does the engine's and the inspector's part for one scene of the project's components,
// built in code, then runs a few frames and prints what the components did.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using AudioVisualizer;
using TELROFEN.Graphics;
using UnityEngine;
using UnityEngine.Rendering.Universal;

// Numbering from 1 names them Ring 1 to Ring 4, and each new GameObject joins the object list that
// Engine.Load and Engine.Frame walk.
List<GameObject> Objects(string name, int count) => Enumerable.Range(1, count).Select(i => new GameObject(name + " " + i)).ToList();

var circle = new GameObject("Circle").AddComponent<ObjectCircle>();
circle.objects = Objects("Ring", 4);
circle.radius = 2;
var sphere = new GameObject("Sphere").AddComponent<ObjectSphere>();
sphere.objectsToPlace = Objects("Ball", 4);
var orbit = new GameObject("Orbit camera").AddComponent<CameraCircle>();
orbit.transform.position = new Vector3(0, 0, -10);
orbit.target = new GameObject("Target").transform;
orbit.rotationAxis = Vector3.up;
orbit.rotationSpeed = 90;
var drift = new GameObject("Drift camera").AddComponent<CameraMovement>();
drift.speed = 4;
drift.lerpSpeed = 0.5f;
var sparks = new GameObject("Sparks").AddComponent<ParticleSystem>();
var particles = new GameObject("Particles").AddComponent<ParticleController>();
particles.particleSystems = new List<ParticleSystem> { sparks };
particles.updateRate = 2;
var spin = new GameObject("Spinner").AddComponent<Rotate>();
spin.speed = 90;
var main = new GameObject("Main camera") { tag = "MainCamera" }.AddComponent<Camera>();
var overlay = new GameObject("Overlay camera").AddComponent<Camera>();
var stackAdder = new GameObject("Overlay").AddComponent<AddToCameraStack>();
// OverlayCamera is a non-public instance field, so reflection takes the inspector's place; if the
// field is renamed, GetField returns null and SetValue throws.
typeof(AddToCameraStack).GetField("OverlayCamera", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(stackAdder, overlay);

// All components must exist before this call, since it sends Awake, OnEnable and Start only once,
// and only to the scripts already added.
Engine.Load();
foreach (GameObject placed in circle.objects.Concat(sphere.objectsToPlace))
    Console.WriteLine($"{placed.name} at {placed.transform.position}, up {placed.transform.up}, forward {placed.transform.forward}");
// GetUniversalAdditionalCameraData adds the camera data on first call if the main camera has none.
string Stack() => string.Join(", ", main.GetUniversalAdditionalCameraData().cameraStack.Select(c => c.gameObject.name));
Console.WriteLine($"Main camera stack: [{Stack()}]");

for (int frame = 1; frame <= 6; frame++)
{
    // One-second frames make per-second speeds the per-frame step, so a speed of 90 is a quarter
    // turn each frame.
    Engine.Frame(1);
    Console.WriteLine($"Frame {frame}: orbit camera at {orbit.transform.position} facing {orbit.transform.forward}; "
        + $"drift camera at {drift.transform.position}; spinner forward {spin.transform.forward}; sparks played: {sparks.isPlaying}");
    // Stopping after each print lets isPlaying show only whether the controller played during that
    // frame.
    sparks.Stop();
}

stackAdder.enabled = false;
Console.WriteLine($"Overlay disabled; main camera stack: [{Stack()}]");
