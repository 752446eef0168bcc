// A small working replacement for the Ninject container, with only the members that
// NInjectTest calls: a kernel that keeps its bindings and resolves them by type and name.
using System;
using System.Collections.Generic;
using System.Linq;
using Ninject.Activation;

namespace Ninject
{
  public interface IKernel
  {
    Binding Bind<T>();
    T Get<T>(string name);
  }

  public class StandardKernel : IKernel
  {
    private readonly List<Binding> bindings = new List<Binding>();

    public Binding Bind<T>()
    {
      Binding binding = new Binding(typeof(T));
      bindings.Add(binding);
      return binding;
    }

    /// <summary>
    /// Creates the instance from the provider bound for T under this name; a name never bound throws.
    /// </summary>
    public T Get<T>(string name)
    {
      Binding binding = bindings.LastOrDefault(b => b.Service == typeof(T) && b.Name == name);
      if (binding == null)
      {
        throw new InvalidOperationException("No binding of " + typeof(T) + " is named " + name);
      }
      return (T)binding.Provider.Create(null);
    }
  }

  public class Binding
  {
    public Binding(Type service)
    {
      Service = service;
    }

    public Type Service { get; }
    public IProvider Provider { get; private set; }
    public string Name { get; private set; }

    public Binding ToProvider(IProvider provider)
    {
      Provider = provider;
      return this;
    }

    /// <summary>
    /// There is no web request here, so each Get creates a new instance.
    /// </summary>
    public Binding InRequestScope()
    {
      return this;
    }

    public Binding Named(string name)
    {
      Name = name;
      return this;
    }
  }
}

namespace Ninject.Activation
{
  public interface IContext
  {
  }

  public interface IProvider
  {
    Type Type { get; }
    object Create(IContext context);
  }
}
