/*
 * Attribute for request classes that records an API method's name, multiplier, daily limit and
 * description.
 */
using System;

namespace Alnevio.ApiServer.SYMENIA.ClientDto
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ApiMethodAttribute : Attribute
    {
        public string Name { get; set; }
        public double Multiplier { get; set; }
        public double DailyLimit { get; set; }
        public string Description { get; set; }
    }
}
