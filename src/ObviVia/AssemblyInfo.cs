using GarlaNia.ObviVia;

// The folder under /aspnet_client that holds the client scripts (CommonFunctions.GetScriptFileRegString).
[assembly: ScriptFilePath("obvivia")]
