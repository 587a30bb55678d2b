using System;
using FactoryBusinessRules;
using IWCBusinessRules;

namespace Examples
{
    /// <summary>
    /// 016: "&lt;name&gt; [type name]" resolves IWebApiConfig by name and, given an assembly-qualified type
    /// and a name, registers it with RegisterStorage and creates it with CreateStorage.
    /// </summary>
    public static class Example016
    {
        public static void Run(string[] args)
        {
            Console.WriteLine(BusinessRulesFactory.Instance.CreateFactory<IWebApiConfig>(args[0]).GetType().FullName);
            if (args.Length > 2)
            {
                Type type = Type.GetType(args[1], true);
                BusinessRulesFactory.Instance.RegisterStorage(type, args[2]);
                Console.WriteLine(BusinessRulesFactory.Instance.CreateStorage(type, args[2]));
            }
        }
    }
}
