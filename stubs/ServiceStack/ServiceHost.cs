// Stand-in for ServiceStack's v3 service-model attributes and marker interfaces (ServiceStack.Interfaces,
// namespace ServiceStack.ServiceHost): RouteAttribute, ApiAttribute, IReturn, IReturn<T>, IReturnVoid.
// Only the members the project's request types use.
using System;

namespace ServiceStack.ServiceHost
{
    /// <summary>
    /// Path of a request type on the server, e.g. "/auth/{provider}"; {Name} parts are filled from the
    /// request's properties. Verbs is a comma-separated list ("GET, POST"); empty means any verb.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public class RouteAttribute : Attribute
    {
        public RouteAttribute(string path) : this(path, null)
        {
        }

        public RouteAttribute(string path, string verbs)
        {
            Path = path;
            Verbs = verbs;
        }

        public string Path { get; set; }
        public string Verbs { get; set; }
        public string Summary { get; set; }
        public string Notes { get; set; }

        /// <summary>
        /// True when the route accepts the verb (or names no verbs at all).
        /// </summary>
        public bool AllowsVerb(string verb)
        {
            if (string.IsNullOrWhiteSpace(Verbs))
            {
                return true;
            }
            foreach (string v in Verbs.Split(','))
            {
                if (string.Equals(v.Trim(), verb, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }
    }

    /// <summary>
    /// Describes a service for generated documentation.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public class ApiAttribute : Attribute
    {
        public ApiAttribute()
        {
        }

        public ApiAttribute(string description)
        {
            Description = description;
        }

        public string Description { get; set; }
    }

    /// <summary>
    /// Marks a request type that has a response.
    /// </summary>
    public interface IReturn
    {
    }

    /// <summary>
    /// Marks a request type whose response is a T.
    /// </summary>
    public interface IReturn<T> : IReturn
    {
    }

    /// <summary>
    /// Marks a request type with no response body.
    /// </summary>
    public interface IReturnVoid : IReturn
    {
    }
}
