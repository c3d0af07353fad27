using System;

namespace GarlaNia.ObviVia
{
  /// <summary>
  /// Add this attribute to Assembly to define the folder that PDP uses to register its
  /// JS files.
  /// You can override this behavior using the PDP_ScriptVirtualPath in web.config.
  /// </summary>
  [AttributeUsage(AttributeTargets.Assembly, AllowMultiple=false)]
  public class ScriptFilePathAttribute: System.Attribute
  {
    public string fPath="";
    public ScriptFilePathAttribute(string pPath)
    {
      fPath = pPath.Trim();
      if (fPath != "")
      {
        // add a leading "/"
        if (! fPath.StartsWith("/"))
          fPath = "/" + fPath;
      
        // add trailing "/"
        if (! fPath.EndsWith("/"))
          fPath += "/";
      }
    }

  }
}
