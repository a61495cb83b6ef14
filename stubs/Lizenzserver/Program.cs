// Stands in for the JALROLIA licence server: start with --urls http://127.0.0.1:5080
JalroLia.Stubs.Lizenzserver.Erstellen(args).Run();
