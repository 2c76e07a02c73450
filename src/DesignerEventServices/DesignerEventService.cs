/*
 * Keeps four designer events and raises them, with one stored designer host serving as both the
 * active designer and the whole designer list. Subscribers attach through custom add and remove
 * accessors that update each delegate field with a lock-free compare-and-swap retry loop instead
 * of a lock. The On* methods check the matching field and, when it has subscribers, invoke it with
 * this service as sender. Two of them go through static helpers that take the handler and
 * arguments as object and cast them back.
 */
using System;
using System.ComponentModel.Design;

namespace DesignerEventServices
{
    internal class DesignerEventService : IDesignerEventService
    {
        /// <summary>
        /// Host returned by ActiveDesigner and used as the sole entry of every collection that
        /// Designers builds.
        /// </summary>
        private IDesignerHost activeDesigner;

        /// <summary>
        /// Backing fields for the four events. Each holds a combined invocation list, or null when
        /// nothing is subscribed. Delegates are immutable, so the accessors replace a field with a
        /// new delegate instead of changing the one it holds.
        /// </summary>
        private EventHandler selectionChanged;
        private DesignerEventHandler designerCreated;
        private DesignerEventHandler designerDisposed;
        private ActiveDesignerEventHandler activeDesignerChanged;

        public event EventHandler SelectionChanged
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            add
            {
                // Snapshot of the current list. Combine builds a new delegate from it, so the
                // field itself stays untouched until the exchange below succeeds.
                EventHandler eventHandler = selectionChanged;
                while (true)
                {
                    EventHandler eventHandler2 = eventHandler;
                    EventHandler value2 = (EventHandler)Delegate.Combine(eventHandler2, value);
                    // CompareExchange stores value2 only if the field still equals the snapshot,
                    // and it returns whatever the field held. A different result means another
                    // thread changed the field meanwhile, so the loop retries with that newer
                    // list. For example, if this thread read null and another thread added h1
                    // first, the exchange returns h1, and the next pass combines h1 with value so
                    // neither handler is lost.
                    eventHandler = System.Threading.Interlocked.CompareExchange(ref selectionChanged, value2, eventHandler2);
                    if (eventHandler == eventHandler2)
                    {
                        break;
                    }
                }
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            remove
            {
                // Same retry pattern written as a do/while: eventHandler is the snapshot,
                // eventHandler2 is what the exchange found, and the loop repeats until the two
                // match.
                EventHandler eventHandler = default(EventHandler);
                EventHandler eventHandler2 = selectionChanged;
                do
                {
                    eventHandler = eventHandler2;
                    // Delegate.Remove drops the last occurrence of value, returns the list
                    // unchanged when value is absent, and returns null once the final handler is
                    // removed.
                    eventHandler2 = System.Threading.Interlocked.CompareExchange(ref selectionChanged, (EventHandler)Delegate.Remove(eventHandler, value), eventHandler2);
                }
                while (eventHandler2 != eventHandler);
            }
        }

        /// <summary>
        /// Same compare-and-swap add and remove as SelectionChanged, applied to designerCreated.
        /// </summary>
        public event DesignerEventHandler DesignerCreated
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            add
            {
                DesignerEventHandler designerEventHandler = designerCreated;
                while (true)
                {
                    DesignerEventHandler designerEventHandler2 = designerEventHandler;
                    DesignerEventHandler value2 = (DesignerEventHandler)Delegate.Combine(designerEventHandler2, value);
                    designerEventHandler = System.Threading.Interlocked.CompareExchange(ref designerCreated, value2, designerEventHandler2);
                    if (designerEventHandler == designerEventHandler2)
                    {
                        break;
                    }
                }
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            remove
            {
                DesignerEventHandler designerEventHandler = designerCreated;
                while (true)
                {
                    DesignerEventHandler designerEventHandler2 = designerEventHandler;
                    DesignerEventHandler value2 = (DesignerEventHandler)Delegate.Remove(designerEventHandler2, value);
                    designerEventHandler = System.Threading.Interlocked.CompareExchange(ref designerCreated, value2, designerEventHandler2);
                    if (designerEventHandler == designerEventHandler2)
                    {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors DesignerCreated over the designerDisposed field.
        /// </summary>
        public event DesignerEventHandler DesignerDisposed
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            add
            {
                DesignerEventHandler designerEventHandler = designerDisposed;
                while (true)
                {
                    DesignerEventHandler designerEventHandler2 = designerEventHandler;
                    DesignerEventHandler value2 = (DesignerEventHandler)Delegate.Combine(designerEventHandler2, value);
                    designerEventHandler = System.Threading.Interlocked.CompareExchange(ref designerDisposed, value2, designerEventHandler2);
                    if (designerEventHandler == designerEventHandler2)
                    {
                        break;
                    }
                }
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            remove
            {
                DesignerEventHandler designerEventHandler = designerDisposed;
                while (true)
                {
                    DesignerEventHandler designerEventHandler2 = designerEventHandler;
                    DesignerEventHandler value2 = (DesignerEventHandler)Delegate.Remove(designerEventHandler2, value);
                    designerEventHandler = System.Threading.Interlocked.CompareExchange(ref designerDisposed, value2, designerEventHandler2);
                    if (designerEventHandler == designerEventHandler2)
                    {
                        break;
                    }
                }
            }
        }

        public event ActiveDesignerEventHandler ActiveDesignerChanged
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            add
            {
                ActiveDesignerEventHandler activeDesignerEventHandler = activeDesignerChanged;
                while (true)
                {
                    ActiveDesignerEventHandler activeDesignerEventHandler2 = activeDesignerEventHandler;
                    // Combine with a null field simply returns value, so the first subscriber
                    // needs no special case.
                    ActiveDesignerEventHandler value2 = (ActiveDesignerEventHandler)Delegate.Combine(activeDesignerEventHandler2, value);
                    activeDesignerEventHandler = System.Threading.Interlocked.CompareExchange(ref activeDesignerChanged, value2, activeDesignerEventHandler2);
                    if (activeDesignerEventHandler == activeDesignerEventHandler2)
                    {
                        break;
                    }
                }
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            remove
            {
                ActiveDesignerEventHandler activeDesignerEventHandler = activeDesignerChanged;
                while (true)
                {
                    ActiveDesignerEventHandler activeDesignerEventHandler2 = activeDesignerEventHandler;
                    ActiveDesignerEventHandler value2 = (ActiveDesignerEventHandler)Delegate.Remove(activeDesignerEventHandler2, value);
                    activeDesignerEventHandler = System.Threading.Interlocked.CompareExchange(ref activeDesignerChanged, value2, activeDesignerEventHandler2);
                    if (activeDesignerEventHandler == activeDesignerEventHandler2)
                    {
                        break;
                    }
                }
            }
        }

        public IDesignerHost ActiveDesigner
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return activeDesigner;
            }
        }

        /// <summary>
        /// Builds a fresh array and DesignerCollection on each read. It always reports exactly one
        /// entry, the current activeDesigner, and callers get a snapshot that later changes to the
        /// field do not alter.
        /// </summary>
        public DesignerCollection Designers
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                IDesignerHost[] value = new IDesignerHost[1]
                {
                    activeDesigner
                };
                return new DesignerCollection(value);
            }
        }

        /// <summary>
        /// Unlike the other raisers, this one is public, so outside code can signal a selection
        /// change. It passes EventArgs.Empty because the event carries no data.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void OnSelectionChanged()
        {
            if (selectionChanged != null)
            {
                selectionChanged.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Protected and virtual, so a subclass can override how creation is announced. The null
        /// check skips the call when no one has subscribed.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual void OnDesignerCreated(DesignerEventArgs c)
        {
            if (designerCreated != null)
            {
                // Routes through the static helper, which casts the field and the args back to
                // their real types before invoking.
                InvokeDesignerCreatedHandler(designerCreated, this, c);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual void OnDesignerDisposed(DesignerEventArgs c)
        {
            if (designerDisposed != null)
            {
                // Invokes the field directly instead of through a helper, calling each subscriber
                // in list order.
                designerDisposed.Invoke(this, c);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual void OnActiveDesignerChanged(ActiveDesignerEventArgs c)
        {
            if (activeDesignerChanged != null)
            {
                InvokeActiveDesignerChangedHandler(activeDesignerChanged, this, c);
            }
        }

        /// <summary>
        /// Takes handler and args as object and casts them. Passing anything other than a
        /// DesignerEventHandler and DesignerEventArgs throws InvalidCastException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InvokeDesignerCreatedHandler(object handler, object sender, object args)
        {
            ((DesignerEventHandler)handler).Invoke(sender, (DesignerEventArgs)args);
        }

        /// <summary>
        /// Counterpart for ActiveDesignerChanged with the same cast rules. OnActiveDesignerChanged
        /// calls it only after finding the field non-null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InvokeActiveDesignerChangedHandler(object handler, object sender, object args)
        {
            ((ActiveDesignerEventHandler)handler).Invoke(sender, (ActiveDesignerEventArgs)args);
        }
    }
}
