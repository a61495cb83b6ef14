// Stands in for the JALROLIA update server: start with --urls http://127.0.0.1:5081 --ordner <folder>
JalroLia.Stubs.Updateserver.Erstellen(args).Run();
