using System;
using System.Reflection;
using System.Runtime.InteropServices;
using EmailVerifyComponent;

// No COM registry here: find the class by its ProgId, as COM would.
Type type = Array.Find(typeof(IEmailVerifier).Assembly.GetTypes(),
    t => t.GetCustomAttribute<ProgIdAttribute>()?.Value == "EmailVerifierComponent.IEmailVerifier");
IEmailVerifier verifier = (IEmailVerifier)Activator.CreateInstance(type);
foreach (string arg in args)
{
    // An argument with '=' is a setting, split at its first '=', and applies to later addresses
    // only.
    string[] setting = arg.Split('=', 2);
    if (setting.Length == 2)
    {
        PropertyInfo property = typeof(IEmailVerifier).GetProperty(setting[0]);
        // E.g. "Timeout=5000" is converted to the int 5000.
        property.SetValue(verifier, Convert.ChangeType(setting[1], property.PropertyType));
        continue;
    }
    IResult result = verifier.Verify(arg);
    Console.WriteLine(result.Code + " " + result.Name + ": " + result.Description + "\n" + result.SMTPCode + " " + result.SMTPMessage + "\n" + result.Log);
}
