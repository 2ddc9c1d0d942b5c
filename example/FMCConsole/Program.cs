// The start: the FMC's scene, driven by the keys on standard input, one line a frame; the screen after each.
using System;

FMCScene scene = new FMCScene();
Console.WriteLine(scene.Screen());
for (string line; (line = Console.ReadLine()) != null;)
{
    scene.Enter(line);
    Console.WriteLine(scene.Screen());
}
scene.Unload();
