/*
 * Prints the name and phone from the profile JSON file named in args[0], then writes a one-lead
 * session as indented JSON.
 */
using Newtonsoft.Json;
using Obsalin;

var user = JsonConvert.DeserializeObject<ZooplaCoUkUser>(File.ReadAllText(args[0]));
// A null user or data object prints a blank line here instead of throwing.
Console.WriteLine(user?.data?.name);
Console.WriteLine(user?.data?.phone);

var session = new AppSession("example", "Example run", new AppSettings());
session.SetData(new List<Lead> { new Lead() }, new List<Log>());
Console.WriteLine(JsonConvert.SerializeObject(session, Formatting.Indented));
