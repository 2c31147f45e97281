/*
 * Attribute for assemblies or classes holding one public string value.
 */
namespace DrareRen.Skater
{
    using System;

    [AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Class)]
    public class Skater_NET_Obfuscator : Attribute
    {
        public string e;
    }
}
