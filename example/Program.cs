using Example;
using UnityEngine;

// The host's part: builds the scenes, steps the engine and delivers input read from stdin.
var stdout = Console.Out;
Console.SetOut(TextWriter.Null); // the stand-ins echo what they print; Session reports it once
var session = new Session(args.Length > 0 ? args[0] : "./data");
foreach (var l in session.Changes()) stdout.WriteLine(l);
string line;
while ((line = Console.In.ReadLine()) != null)
{
	if (line.Trim() == "" || line.TrimStart().StartsWith("#")) continue;
	stdout.WriteLine("> " + line.Trim());
	foreach (var l in session.Run(line)) stdout.WriteLine(l);
	stdout.Flush();
	if (line.Trim() == "quit" || Host.QuitRequested) break;
}
stdout.Flush();
return 0;
