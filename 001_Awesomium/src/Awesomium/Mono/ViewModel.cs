using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;


namespace Awesomium.Mono
{
    /// <summary>
    /// Implementation of a view model that supports property change notifications
    /// and can be used for data binding.
    /// </summary>
    public abstract class ViewModel : IDisposable, INotifyPropertyChanged
    {
        /// <summary>
        /// Indicates whether or not this view model was disposed.
        /// </summary>
        private bool isDisposed;

        /// <summary>
        /// Gets whether or not this view model was disposed.
        /// </summary>
        public bool IsDisposed
        {
            get { return this.isDisposed; }
            protected set
            {
                if (this.isDisposed == value)
                    return;

                this.isDisposed = value;
            }
        }

        protected ViewModel()
        {
            Startup.CoreInitializer.Initialize();
        }

        /// <summary>
        /// Raises the <see cref="PropertyChanged"/> event.
        /// </summary>
        /// <param name="propertyName">Name of the property that changed.</param>
        protected virtual void RaisePropertyChanged(string propertyName)
        {
            this.OnPropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Raises the <see cref="PropertyChanged"/> event.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">The event data.</param>
        protected virtual void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The sender is passed through unchanged, so an event can be raised on behalf of
            // another object.
            if (this.PropertyChanged != null)
                this.PropertyChanged(sender, e);
        }

        /// <summary>
        /// Occurs when a property on this view model changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Passes false, so OnDispose never runs on the finalizer thread.
        /// </summary>
        ~ViewModel()
        {
            this.Dispose(false);
        }

        /// <summary>
        /// Override this method to perform cleanup duties when this object is disposed.
        /// </summary>
        protected virtual void OnDispose()
        {
        }

        void IDisposable.Dispose()
        {
            this.Dispose(true);
        }

        /// <summary>
        /// Runs at most once, and later calls return early. OnDispose runs only on explicit
        /// disposal and never from the finalizer, so overrides cannot count on it for cleanup of
        /// abandoned objects.
        /// </summary>
        internal void Dispose(bool disposing)
        {
            if (this.isDisposed)
                return;

            if (disposing)
            {
                this.OnDispose();
                // This follows OnDispose, so if OnDispose throws, finalization is not suppressed
                // and isDisposed stays false. The finalizer then only marks the object disposed.
                GC.SuppressFinalize(this);
            }

            this.isDisposed = true;
        }
    }
}
