/*
 * Returns the "sounds" folder next to the running assembly's file, without checking that the
 * folder exists.
 */
using System;
using System.IO;
using System.Reflection;

namespace VeltaBex
{
    public class PBXResourceLocator
    {
        public static String GetSoundsDirectory()
        {
            return Path.Combine(Directory.GetParent(Assembly.GetExecutingAssembly().Location).FullName, "sounds");
        }
    }
}
