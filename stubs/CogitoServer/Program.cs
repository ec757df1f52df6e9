// stubs/CogitoServer: the Cogito REST server stand-in. Usage: dotnet run --project stubs/CogitoServer -- --urls http://127.0.0.1:5080 [--ApiKey key]
CogitoServer.Server.Build(args).Run();
