// The start: `dotnet run --project example -- N` plays level N (3 to 10, 4 when none is given) through
// the game's scripts. It does the player's and the engine's part, prints what the scripts do, and ends
// when a result dialog opens; the exit code is 0 for the success dialog.
using System;
using CnControls;
using UnityEngine;

int level = args.Length > 0 ? int.Parse(args[0]) : 4;
GameplayScene scene = GameplayScene.Load(level);
InGameUI ui = scene.ui;
bool Over() => ui.sucessDiaAnim.GetBool("Exit") || ui.timeupAnim.GetBool("Exit") || ui.damegedanim.GetBool("Exit");

scene.Wait(0.5f);
Console.WriteLine($"Level {level}: the bulldozer is at {scene.player.transform.position}, start dialog open = {ui.startDiaanim.GetBool("Exit")}");
ui.StartOk();
Console.WriteLine($"Start dialog OK: {ui.TotalGameTime} s on the clock");

BulldozerControls controls = scene.player.GetComponent<BulldozerControls>();
CnInputManager.SetAxis("Horizontal1", 1);
scene.Wait(4);
Console.WriteLine($"Joystick held 4 s: lever at {controls.Lever.transform.localEulerAngles.x:0} degrees, engine sound {controls.aud.isPlaying}");
CnInputManager.SetAxis("Horizontal1", 0);
scene.bladeSlider.value = 1;
scene.Step();
Console.WriteLine($"Joystick released, blade slider at 1: blade collider armed = {scene.blade.GetComponent<BoxCollider>().enabled}");

scene.DriveTo(scene.bonus.transform.position);
scene.player.SendMessage("OnTriggerEnter", scene.bonus.GetComponent<BoxCollider>());
scene.Step();
Console.WriteLine($"Bonus picked up: score shows {ui.LevelScore.text}");

foreach (GameObject cube in GameObject.FindGameObjectsWithTag("cube"))
{
    scene.DriveTo(cube.transform.position);
    scene.BladeMeets(cube);
    Console.WriteLine($"Blade hits {cube.transform.parent.gameObject.name}: still standing = {cube.transform.parent.gameObject.activeSelf}");
}
foreach (GameObject box in GameObject.FindGameObjectsWithTag("box"))
{
    GameObject container = GameObject.FindGameObjectWithTag("container");
    scene.DriveTo(box.transform.position);
    box.transform.position = container.transform.position;
    scene.DriveTo(container.transform.position);
    box.SendMessage("OnCollisionEnter", new Collision { gameObject = container });
    Console.WriteLine($"{box.name} pushed into the container: tag now {box.tag}");
}
foreach (GameObject patch in GameObject.FindGameObjectsWithTag("asphalt"))
{
    scene.DriveTo(patch.transform.position);
    scene.BladeMeets(patch);
    Console.WriteLine($"Blade over {patch.name}: new asphalt shown = {patch.transform.GetChild(0).GetComponent<MeshRenderer>().enabled}");
}
for (GameObject spot; !Over() && (spot = GameObject.FindGameObjectWithTag("Parking")) != null;)
{
    scene.DriveTo(spot.transform.position);
    Console.WriteLine($"On {spot.name}: parked = {scene.player.GetComponent<Rigidbody>().isKinematic}, \"{scene.parking.objectivetext.text}\"");
    if (scene.StepUntil(() => scene.parking.anim.GetBool("Exit") || Over(), 30) && !Over())
    {
        Console.WriteLine("The passenger reached its point: objective OK");
        ui.ParkingObjective();
    }
}

scene.StepUntil(Over, 600);
string result = ui.sucessDiaAnim.GetBool("Exit") ? "success" : ui.timeupAnim.GetBool("Exit") ? "time up" : ui.damegedanim.GetBool("Exit") ? "damaged" : "none";
Console.WriteLine($"Result dialog: {result}; time left {ui.TimeRemaining.text}; Score {ui.Score}; " +
    $"TotalEarning {PlayerPrefs.GetInt("TotalEarning")}; unlockLevel {PlayerPrefs.GetInt("unlockLevel")}");
return result == "success" ? 0 : 1;
