/*
 * Creates an instance of a type named by a string, such as ListofProviders.YOUTUBE, through its
 * public parameterless constructor; any failure is logged and thrown again.
 */
using System;
using System.Diagnostics;

namespace YoutubeProvider {
    public static class ProviderHelper {
        public static object CreateProvider(string typeName) {
			try {
				Type t = Type.GetType(typeName, true);
				return Activator.CreateInstance(t);
			}
			catch(Exception e) {
				Debug.WriteLine(e.Message);
				throw e;
			}
		}
    }
}
