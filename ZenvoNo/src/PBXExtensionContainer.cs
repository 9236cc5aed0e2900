using Ozeki.VoIP;
using Ozeki.VoIP.PBX;
using Ozeki.VoIP.PBX.Extensions;
using Ozeki.VoIP.PBX.Services;
using GarmeNia.NotificationManager;
using GarmeNia.ServiceLocator;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace ZenvoNo
{
    /// <summary>
    /// Exported under its own type and the interface so other parts can either set the real
    /// container or use it as an ordinary container.
    /// </summary>
    [Export(typeof(PBXExtensionContainer))]
    [Export(typeof(IExtensionContainer))]
    internal class PBXExtensionContainer : IExtensionContainer
    {
        /// <summary>
        /// Wrapped extension container instance
        /// </summary>
        private IExtensionContainer extensionContainer;

        /// <summary>
        /// <para>Contains <see cref="IExtensionBase"/> instances instantiated before the instance of 
        /// <see cref="IExtensionContainer"/> was received see<see cref="SetCurrentExtensionContainer"/> method.</para>
        /// When the method <see cref="SetCurrentExtensionContainer"/> receives a container, all the <see cref="IExtensionBase"/> instances
        /// of this list are added to the new <seealso cref="IExtensionContainer"/> and the list is cleared.
        /// </summary>
        private List<IExtensionBase> extensionsToAdd = new List<IExtensionBase>();

        /// <summary>
        /// Thread-safety
        /// </summary>
        private object sync;

        private IEventNotificationManager notificationManager;

        public event EventHandler<VoIPEventArgs<IExtensionBase>> ExtensionAdded;

        public event EventHandler<VoIPEventArgs<IExtensionBase>> ExtensionRemoved;

        /// <summary>
        /// Initializes an instance of <see cref="PBXExtensionContainer"/>.
        /// Use it preferable through IoC.
        /// </summary>
        public PBXExtensionContainer()
        {
            notificationManager = ServiceLocator.GetService<IEventNotificationManager>();
            sync = new object();
        }

        /// <summary>
        /// Sets the current extension container to be the received one. All <seealso cref="IExtensionBase"/> instances in <see cref="extensionsToAdd"/>
        /// are removed from that list and added to the received <seealso cref="IExtensionContainer"/>.
        /// </summary>
        /// <param name="newExtensionContainer"></param>
        public void SetCurrentExtensionContainer(IExtensionContainer newExtensionContainer)
        {
            // Everything runs under the lock so queued extensions are not added twice or lost
            // while the container is being swapped.
            lock (sync)
            {
                // Events of the old container are unhooked first so its notifications stop being
                // forwarded.
                if (extensionContainer != null)
                {
                    extensionContainer.ExtensionAdded -= extensionContainer_ExtensionAdded;
                    extensionContainer.ExtensionRemoved -= extensionContainer_ExtensionRemoved;
                }

                extensionContainer = newExtensionContainer;

                // A null container only detaches; queued extensions stay queued until a real
                // container arrives.
                if (extensionContainer == null)
                {
                    return;
                }

                extensionContainer.ExtensionAdded += extensionContainer_ExtensionAdded;
                extensionContainer.ExtensionRemoved += extensionContainer_ExtensionRemoved;

                foreach (IExtensionBase extension in extensionsToAdd)
                {
                    // The results are ignored; an extension the new container refuses is dropped
                    // when the list is cleared.
                    extensionContainer.TryAddExtension(extension);
                }
                extensionsToAdd.Clear();
            }
        }

        private void extensionContainer_ExtensionRemoved(object sender, VoIPEventArgs<IExtensionBase> e)
        {
            // Events are re-raised with this wrapper as the sender, so subscribers stay attached
            // across container swaps.
            notificationManager.SendNotification(ExtensionRemoved, this, e);
        }

        private void extensionContainer_ExtensionAdded(object sender, VoIPEventArgs<IExtensionBase> e)
        {
            notificationManager.SendNotification(ExtensionAdded, this, e);
        }

        /// <summary>
        /// Query, whether the received <see cref="ISIPExtension"/> is contained in this container or not.
        /// </summary>
        /// <param name="extension"><see cref="ISIPExtension"/> instance which might be contained.</param>
        /// <returns>Returns <value>true</value> if the received <seealso cref="ISIPExtension"/> is contained in the <seealso cref="IExtensionContainer"/>.</returns>
        public bool Contains(ISIPExtension extension)
        {
            lock (sync)
            {
                // Without a wrapped container nothing is contained.
                return extensionContainer == null ? false : extensionContainer.Contains(extension);
            }
        }

        /// <summary>
        /// Iterate through <see cref="IExtensionBase"/> instances of the wrapped instance of <seealso cref="IExtensionContainer"/>.
        /// </summary>
        /// <returns>Returns a List of <seealso cref="IExtensionBase"/> instances of the wrapped <seealso cref="IExtensionContainer"/>.</returns>
        public List<IExtensionBase> GetExtensions()
        {
            lock (sync)
            {
                // Without a container a new empty list is returned rather than null.
                return extensionContainer == null ? new List<IExtensionBase>() : extensionContainer.GetExtensions();
            }
        }

        /// <summary>
        /// Gets the <see cref="IExtensionBase"/> in the wrapped instance of <seealso cref="IExtensionContainer"/> with the received userName.
        /// </summary>
        /// <param name="userName">User name of the requested <see cref="IExtensionBase"/>.</param>
        /// <returns>Returns the <see cref="IExtensionBase"/> with the requested userName.</returns>
        public IExtensionBase GetExtension(string userName)
        {
            lock (sync)
            {
                // A null user name returns null without reaching the wrapped container.
                return extensionContainer == null || userName == null ? null : extensionContainer.GetExtension(userName);
            }
        }

        /// <summary>
        /// Tries to add the received <see cref="IExtensionBase"/> instance to the wrapped instance of <seealso cref="IExtensionContainer"/>. If the attempt fails, the result is <value>false</value>.
        /// </summary>
        /// <param name="extension">The <see cref="IExtensionBase"/> to add.</param>
        /// <returns>Returns <value>true</value> if the <see cref="IExtensionBase"/> has been successfully added.</returns>
        public bool TryAddExtension(IExtensionBase extension)
        {
            lock (sync)
            {
                // Extensions without an ID are refused even before a container exists.
                if (string.IsNullOrEmpty(extension.ExtensionID))
                {
                    return false;
                }

                if (extensionContainer == null)
                {
                    // Queued for the next container; false is still returned because the extension
                    // is not added yet, and nothing checks the queue for duplicates.
                    extensionsToAdd.Add(extension);
                    return false;
                }
                return extensionContainer.TryAddExtension(extension);
            }
        }

        /// <summary>
        /// Tries to remove the received <see cref="IExtensionBase"/> instance from the wrapped instance of <seealso cref="IExtensionContainer"/>. If the attempt fails, the result is <value>false</value>.
        /// </summary>
        /// <param name="extension">The <see cref="IExtensionBase"/> to remove.</param>
        /// <returns>Returns <value>true</value> if the <see cref="IExtensionBase"/> has been successfully removed.</returns>
        public bool TryRemoveExtension(IExtensionBase extension)
        {
            lock (sync)
            {
                // Only the wrapped container is searched, so an extension still waiting in the
                // queue is not removed here.
                return extensionContainer == null || extension.ExtensionID == null ? false : extensionContainer.TryRemoveExtension(extension);
            }
        }

        /// <summary>
        /// Tries to remove the received <see cref="ISIPExtension"/> instance from the wrapped instance of <seealso cref="IExtensionContainer"/>. If the attempt fails, the result is <value>false</value>.
        /// </summary>
        /// <param name="extension">The <see cref="ISIPExtension"/> to remove.</param>
        /// <returns>Returns <value>true</value> if the <see cref="ISIPExtension"/> has been successfully removed.</returns>
        public bool TryRemoveSIPExtension(ISIPExtension extension)
        {
            lock (sync)
            {
                return extensionContainer == null || extension.ExtensionID == null ? false : extensionContainer.TryRemoveExtension(extension);
            }
        }

        /// <summary>
        /// Clear all the <see cref="IExtensionBase"/> instances of the wrapped instance of <seealso cref="IExtensionContainer"/>.
        /// </summary>
        public void Clear()
        {
            lock (sync)
            {
                // Clearing without a container does nothing and leaves queued extensions in place.
                if (extensionContainer == null)
                {
                    return;
                }
                extensionContainer.Clear();
            }
        }
    }
}
