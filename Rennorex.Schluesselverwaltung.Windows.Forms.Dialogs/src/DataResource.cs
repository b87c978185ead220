/*
 * Holds one arbitrary object in the BindingTarget dependency property of a Freezable, so it can be
 * declared as a resource with that property bound; CreateInstanceCore builds clones from the
 * runtime type.
 */
using System;
using System.Windows;

namespace Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs
{
  public class DataResource : Freezable
  {
    public static readonly DependencyProperty BindingTargetProperty = DependencyProperty.Register("BindingTarget", typeof(object), typeof(DataResource), new UIPropertyMetadata(null));

    public DataResource()
    {
    }

    public object BindingTarget
    {
      get { return GetValue(BindingTargetProperty); }
      set { SetValue(BindingTargetProperty, value); }
    }

    protected sealed override void CloneCore(Freezable sourceFreezable)
    {
      base.CloneCore(sourceFreezable);
    }

    protected override Freezable CreateInstanceCore()
    {
      // Activator uses the runtime type, so a subclass clones as itself; this needs a public
      // parameterless constructor.
      return (Freezable)Activator.CreateInstance(this.GetType());
    }
  }
}
