// A small working replacement for the SemWeb library, with only the members that Semweb calls.
// Store.Create stands in for every store spec (the program names SQL Server, which can't run here)
// with a store that keeps its statements in memory.
using System;
using System.Collections.Generic;

namespace SemWeb
{
    public abstract class Resource
    {
    }

    /// <summary>
    /// Entities are equal by URI; a blank node has none and is equal only to itself.
    /// </summary>
    public class Entity : Resource
    {
        public Entity(string uri)
        {
            Uri = uri;
        }

        public string Uri { get; }

        public static implicit operator Entity(string uri)
        {
            return new Entity(uri);
        }

        public override bool Equals(object obj)
        {
            return ReferenceEquals(this, obj) || (Uri != null && obj is Entity other && Uri == other.Uri);
        }

        public override int GetHashCode()
        {
            return Uri == null ? base.GetHashCode() : Uri.GetHashCode();
        }
    }

    public class BNode : Entity
    {
        public BNode(string name) : base(null)
        {
        }
    }

    public class Variable : BNode
    {
        public Variable(string name) : base(name)
        {
        }
    }

    public class Literal : Resource
    {
        public Literal(string value, string language, string dataType)
        {
            Value = value;
            Language = language;
            DataType = dataType;
        }

        public string Value { get; }
        public string Language { get; }
        public string DataType { get; }

        public override bool Equals(object obj)
        {
            return obj is Literal other && Value == other.Value && Language == other.Language && DataType == other.DataType;
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(Value, Language, DataType);
        }
    }

    public class Statement
    {
        public Statement(Entity subject, Entity predicate, Resource @object)
        {
            Subject = subject;
            Predicate = predicate;
            Object = @object;
        }

        public Entity Subject { get; }
        public Entity Predicate { get; }
        public Resource Object { get; }
    }

    public class Store : IDisposable
    {
        internal readonly List<Statement> Statements = new List<Statement>();

        public static Store Create(string spec)
        {
            return new Store();
        }

        public int StatementCount
        {
            get { return Statements.Count; }
        }

        public void Add(Statement statement)
        {
            Statements.Add(statement);
        }

        public void Clear()
        {
            Statements.Clear();
        }

        public void Dispose()
        {
        }
    }
}

namespace SemWeb.Query
{
    /// <summary>
    /// Keeps each complete set of variable bindings that a query hands it.
    /// </summary>
    public class QueryResultBuffer
    {
        public List<Dictionary<Variable, Resource>> Bindings { get; } = new List<Dictionary<Variable, Resource>>();
    }

    public class GraphMatch
    {
        private readonly List<Statement> graph = new List<Statement>();

        public void AddGraphStatement(Statement statement)
        {
            graph.Add(statement);
        }

        /// <summary>
        /// Matches every graph statement against the store, a variable bound to the same resource
        /// in every statement it appears in, and hands each complete set of bindings to the sink.
        /// </summary>
        public void Run(Store store, QueryResultBuffer sink)
        {
            Match(store, 0, new Dictionary<Variable, Resource>(), sink);
        }

        private void Match(Store store, int index, Dictionary<Variable, Resource> bindings, QueryResultBuffer sink)
        {
            if (index == graph.Count)
            {
                sink.Bindings.Add(bindings);
                return;
            }

            Statement pattern = graph[index];
            foreach (Statement statement in store.Statements)
            {
                Dictionary<Variable, Resource> next = new Dictionary<Variable, Resource>(bindings);
                if (Bind(pattern.Subject, statement.Subject, next) && Bind(pattern.Predicate, statement.Predicate, next)
                    && Bind(pattern.Object, statement.Object, next))
                {
                    Match(store, index + 1, next, sink);
                }
            }
        }

        private static bool Bind(Resource pattern, Resource value, Dictionary<Variable, Resource> bindings)
        {
            if (!(pattern is Variable variable))
            {
                return pattern.Equals(value);
            }

            if (bindings.TryGetValue(variable, out Resource bound))
            {
                return bound.Equals(value);
            }

            bindings[variable] = value;
            return true;
        }
    }
}
