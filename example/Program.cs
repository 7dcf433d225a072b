// Starts one scene: `dotnet run --project example -- NAME`, then one player command a line on standard input.
using System.Globalization;

CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
Scene scene;
try
{
    scene = new Scene(args.FirstOrDefault() ?? "");
}
catch (ArgumentException e)
{
    Console.Error.WriteLine(e.Message + "; give a SectionManager class, ColorLerp or CollideStartTween_BossBrightness");
    return 1;
}
Console.WriteLine(scene.State());
for (string line; (line = Console.ReadLine()) != null;)
{
    Console.WriteLine("> " + line);
    Console.WriteLine(scene.Do(line) ?? scene.State());
}
return 0;
