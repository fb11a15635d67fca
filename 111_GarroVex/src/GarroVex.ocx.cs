/*
 * Bridges .NET event subscriptions to a COM connection point. The constructor stores the source
 * object's IConnectionPointContainer. The first add_ call, or the first one after everything was
 * removed, runs Init to look up the connection point by a fixed interface identifier. Each add_
 * method advises its own IGalvolioEvents_SinkHelper, stores the returned cookie and its single
 * handler on that helper, and appends the helper to one list shared by every event. Each remove_
 * method unadvises the first helper holding an equal handler, and removing the last helper of any
 * kind releases the connection point and resets both fields, so the next add_ starts over with
 * Init.
 */
namespace GarroVex{

    using System;
    using System.Runtime.InteropServices;

    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    internal sealed partial class IGalvolioEvents_EventProvider : IGalvolioEvents_Event, IDisposable
    {
        /// <summary>
        /// Set once by the constructor and never replaced. Init asks it for the connection point
        /// each time the provider starts again from an empty state.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;

        /// <summary>
        /// Holds one sink helper per add_ call, across every event type. It is null until the first
        /// Init and again after the last helper is removed, and that null is what the remove_
        /// methods test before searching.
        /// </summary>
        private System.Collections.ArrayList m_aEventSinkHelpers;
        /// <summary>
        /// Null before the first subscription and after the last removal. The add_ methods treat
        /// that null as the signal to run Init.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;

        /// <summary>
        /// Looks up the connection point for the event interface and starts an empty helper list.
        /// Callers run it only under the instance lock and only while m_ConnectionPoint is null.
        /// The ComTypes FindConnectionPoint signature returns void, so a failing lookup surfaces as
        /// an exception and leaves m_ConnectionPoint null, and a later add_ call tries again.
        /// </summary>
        private void Init()
        {
            System.Runtime.InteropServices.ComTypes.IConnectionPoint pICP=null;
            // These bytes form the interface identifier passed by reference to
            // FindConnectionPoint. They must match the outgoing interface the COM object exposes,
            // or no connection point is found.
            Guid tmp = new Guid(new byte[] { 81,253,185,24,20,75,187,75,178,21,111,253,128,107,88,141});
            m_ConnectionPointContainer.FindConnectionPoint(ref tmp, out pICP);
            m_ConnectionPoint = (System.Runtime.InteropServices.ComTypes.IConnectionPoint) pICP;
            // The list is created here rather than in the constructor because teardown nulls it.
            // Creating it together with the connection point restores both halves of the state at
            // once.
            m_aEventSinkHelpers = new System.Collections.ArrayList();
        }

        /// <summary>
        /// Subscribes one handler by giving it its own advised sink. When m_ConnectionPoint is
        /// null, Init runs first. A new helper is then passed to Advise, the cookie Advise returns
        /// is stored on the helper for the later Unadvise, and the helper joins the shared list.
        /// Adding the same handler twice creates two helpers with two cookies.
        /// </summary>
        public void add_FcmAbasteceu(IGalvolioEvents_FcmAbasteceuEventHandler handler)
        {
            IGalvolioEvents_SinkHelper sinkHelper;
            int cookie;

            // The lock covers the null check, Init and the append together. Without it, two
            // concurrent first subscribers could both run Init and overwrite each other's
            // connection point and list.
            lock (this)
            {
                if(m_ConnectionPoint == null)
                {
                    Init();
                }

                sinkHelper = new IGalvolioEvents_SinkHelper();
                cookie = 0;

                // If Advise throws, the helper never reaches the list. Init's effects stay in
                // place, so the next add_ skips Init and advises again on the same connection
                // point.
                m_ConnectionPoint.Advise(sinkHelper, out cookie);
                // The cookie is the only handle Unadvise accepts, so it has to be kept with the
                // helper it belongs to.
                sinkHelper.m_dwCookie = cookie;
                // Only this delegate field is set on the helper and its other delegate fields stay
                // null. The remove_ methods rely on that to tell one event's helpers from
                // another's in the shared list.
                sinkHelper.m_FcmAbasteceuDelegate = handler;

                m_aEventSinkHelpers.Add(sinkHelper);
            }
        }

        /// <summary>
        /// Unsubscribes the first helper, in insertion order, whose FcmAbasteceu delegate equals
        /// the handler under delegate equality (same target and method). Calling it with no
        /// subscriptions, with a handler never added, or after everything was removed changes
        /// nothing, because either the list is null or no entry matches.
        /// </summary>
        public void remove_FcmAbasteceu(IGalvolioEvents_FcmAbasteceuEventHandler handler)
        {
            int index, count;
            IGalvolioEvents_SinkHelper sinkHelper;

            lock (this)
            {
                // Null here means no subscription is active: either none was ever added or the
                // last one was removed. In that case the search is skipped.
                if (m_aEventSinkHelpers != null)
                {
                    // count is read before RemoveAt, so it still includes the helper about to be
                    // removed.
                    count = m_aEventSinkHelpers.Count;
                    for (index = 0; index < count; index++)
                    {
                        sinkHelper = (IGalvolioEvents_SinkHelper)m_aEventSinkHelpers[index];

                        // Helpers added for other events hold null in this field and are passed
                        // over. A helper added with a null handler is never matched here either,
                        // because its stored field is null.
                        if (sinkHelper.m_FcmAbasteceuDelegate != null && sinkHelper.m_FcmAbasteceuDelegate.Equals(handler))
                        {
                            // Removing an entry while iterating is sound here because the loop
                            // breaks right afterwards, so shifted indices are never read.
                            m_aEventSinkHelpers.RemoveAt(index);
                            // The cookie stored at add time tells the connection point which
                            // advised sink to drop. The list entry is already gone at this point,
                            // so if Unadvise throws, the helper is no longer tracked.
                            m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);

                            // count == 1 means the list held only this helper and is now empty.
                            // For example, with one FcmVolume helper plus this one, count is 2 and
                            // the connection point is kept; with this helper alone, count is 1 and
                            // teardown follows. The count spans all event types, not just this
                            // one.
                            if (count == 1)
                            {
                                // Drops the runtime callable wrapper's reference to the connection
                                // point now, rather than leaving it until garbage collection.
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                // Nulling both fields returns the provider to its starting state,
                                // so the next add_ of any event runs Init again.
                                m_aEventSinkHelpers = null;
                            }
                            // Only one helper is removed per call, so a handler added twice needs
                            // two remove_ calls.
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Follows the same path as add_FcmAbasteceu, but the helper carries the handler in its
        /// FcmMudancaDeEstado field. Subscriptions of this event and every other event therefore
        /// sit side by side in one list under one connection point.
        /// </summary>
        public void add_FcmMudancaDeEstado(IGalvolioEvents_FcmMudancaDeEstadoEventHandler handler)
        {
            IGalvolioEvents_SinkHelper sinkHelper;
            int cookie;

            lock (this)
            {
                if(m_ConnectionPoint == null)
                {
                    Init();
                }

                sinkHelper = new IGalvolioEvents_SinkHelper();
                cookie = 0;

                m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_FcmMudancaDeEstadoDelegate = handler;

                m_aEventSinkHelpers.Add(sinkHelper);
            }
        }

        /// <summary>
        /// Matches only helpers whose FcmMudancaDeEstado field equals the handler. Helpers added
        /// through other add_ methods hold null in this field, so they are never touched here.
        /// </summary>
        public void remove_FcmMudancaDeEstado(IGalvolioEvents_FcmMudancaDeEstadoEventHandler handler)
        {
            int index, count;
            IGalvolioEvents_SinkHelper sinkHelper;

            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    count = m_aEventSinkHelpers.Count;
                    for (index = 0; index < count; index++)
                    {
                        sinkHelper = (IGalvolioEvents_SinkHelper)m_aEventSinkHelpers[index];

                        if (sinkHelper.m_FcmMudancaDeEstadoDelegate != null && sinkHelper.m_FcmMudancaDeEstadoDelegate.Equals(handler))
                        {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);

                            if (count == 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Each call advises a separate sink, so the COM object sees one advised sink per
        /// subscribed handler rather than one shared sink. N handlers across all events mean N
        /// cookies held by this provider.
        /// </summary>
        public void add_FcmVolume(IGalvolioEvents_FcmVolumeEventHandler handler)
        {
            IGalvolioEvents_SinkHelper sinkHelper;
            int cookie;

            lock (this)
            {
                if(m_ConnectionPoint == null)
                {
                    Init();
                }

                sinkHelper = new IGalvolioEvents_SinkHelper();
                cookie = 0;

                // The connection point cannot be null here, because the check above either found
                // it set or ran Init, which either sets it or throws.
                m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_FcmVolumeDelegate = handler;

                m_aEventSinkHelpers.Add(sinkHelper);
            }
        }

        /// <summary>
        /// Removing the last FcmVolume handler while handlers of other events remain keeps the
        /// connection point, because teardown depends on the total number of helpers, not on this
        /// event's share.
        /// </summary>
        public void remove_FcmVolume(IGalvolioEvents_FcmVolumeEventHandler handler)
        {
            int index, count;
            IGalvolioEvents_SinkHelper sinkHelper;

            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    count = m_aEventSinkHelpers.Count;
                    for (index = 0; index < count; index++)
                    {
                        sinkHelper = (IGalvolioEvents_SinkHelper)m_aEventSinkHelpers[index];

                        if (sinkHelper.m_FcmVolumeDelegate != null && sinkHelper.m_FcmVolumeDelegate.Equals(handler))
                        {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);

                            if (count == 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The helper is appended at the end of the list. That order decides which subscription
        /// remove_FcmTotalizador finds first when the same handler was added more than once: the
        /// earliest-added one.
        /// </summary>
        public void add_FcmTotalizador(IGalvolioEvents_FcmTotalizadorEventHandler handler)
        {
            IGalvolioEvents_SinkHelper sinkHelper;
            int cookie;

            lock (this)
            {
                if(m_ConnectionPoint == null)
                {
                    Init();
                }

                sinkHelper = new IGalvolioEvents_SinkHelper();
                cookie = 0;

                m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_FcmTotalizadorDelegate = handler;

                m_aEventSinkHelpers.Add(sinkHelper);
            }
        }

        /// <summary>
        /// Walks the whole shared list in order, so the cost of a removal grows with the total
        /// number of subscriptions across all events.
        /// </summary>
        public void remove_FcmTotalizador(IGalvolioEvents_FcmTotalizadorEventHandler handler)
        {
            int index, count;
            IGalvolioEvents_SinkHelper sinkHelper;

            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    count = m_aEventSinkHelpers.Count;
                    for (index = 0; index < count; index++)
                    {
                        sinkHelper = (IGalvolioEvents_SinkHelper)m_aEventSinkHelpers[index];

                        if (sinkHelper.m_FcmTotalizadorDelegate != null && sinkHelper.m_FcmTotalizadorDelegate.Equals(handler))
                        {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);

                            if (count == 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs Init only when no connection point is held. A provider emptied by an earlier
        /// remove_ and then subscribed again here looks the connection point up anew from the
        /// stored container.
        /// </summary>
        public void add_FcmPrecoPorLitro(IGalvolioEvents_FcmPrecoPorLitroEventHandler handler)
        {
            IGalvolioEvents_SinkHelper sinkHelper;
            int cookie;

            lock (this)
            {
                if(m_ConnectionPoint == null)
                {
                    Init();
                }

                sinkHelper = new IGalvolioEvents_SinkHelper();
                cookie = 0;

                m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_FcmPrecoPorLitroDelegate = handler;

                m_aEventSinkHelpers.Add(sinkHelper);
            }
        }

        /// <summary>
        /// The match uses delegate equality, so a new delegate wrapping the same method and target
        /// still removes the subscription made with an earlier delegate instance.
        /// </summary>
        public void remove_FcmPrecoPorLitro(IGalvolioEvents_FcmPrecoPorLitroEventHandler handler)
        {
            int index, count;
            IGalvolioEvents_SinkHelper sinkHelper;

            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    count = m_aEventSinkHelpers.Count;
                    for (index = 0; index < count; index++)
                    {
                        sinkHelper = (IGalvolioEvents_SinkHelper)m_aEventSinkHelpers[index];

                        if (sinkHelper.m_FcmPrecoPorLitroDelegate != null && sinkHelper.m_FcmPrecoPorLitroDelegate.Equals(handler))
                        {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);

                            if (count == 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The handler is stored only after Advise has returned the cookie, and the helper is
        /// listed only once both values are set.
        /// </summary>
        public void add_FcmVersaoFcmSlave(IGalvolioEvents_FcmVersaoFcmSlaveEventHandler handler)
        {
            IGalvolioEvents_SinkHelper sinkHelper;
            int cookie;

            lock (this)
            {
                if(m_ConnectionPoint == null)
                {
                    Init();
                }

                sinkHelper = new IGalvolioEvents_SinkHelper();
                cookie = 0;

                m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_FcmVersaoFcmSlaveDelegate = handler;

                m_aEventSinkHelpers.Add(sinkHelper);
            }
        }

        /// <summary>
        /// When no helper matches, the loop runs to count and both the list and the connection
        /// point are left as they were.
        /// </summary>
        public void remove_FcmVersaoFcmSlave(IGalvolioEvents_FcmVersaoFcmSlaveEventHandler handler)
        {
            int index, count;
            IGalvolioEvents_SinkHelper sinkHelper;

            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    count = m_aEventSinkHelpers.Count;
                    for (index = 0; index < count; index++)
                    {
                        sinkHelper = (IGalvolioEvents_SinkHelper)m_aEventSinkHelpers[index];

                        if (sinkHelper.m_FcmVersaoFcmSlaveDelegate != null && sinkHelper.m_FcmVersaoFcmSlaveDelegate.Equals(handler))
                        {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);

                            if (count == 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Keeps the order every add_ method uses: ensure the connection point, create the helper,
        /// Advise, store the cookie and handler, then append. The append comes last so that only
        /// helpers holding a cookie from a successful Advise are ever listed.
        /// </summary>
        public void add_RetornoEspecial(IGalvolioEvents_RetornoEspecialEventHandler handler)
        {
            IGalvolioEvents_SinkHelper sinkHelper;
            int cookie;

            lock (this)
            {
                if(m_ConnectionPoint == null)
                {
                    Init();
                }

                sinkHelper = new IGalvolioEvents_SinkHelper();
                cookie = 0;

                m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_RetornoEspecialDelegate = handler;

                m_aEventSinkHelpers.Add(sinkHelper);
            }
        }

        /// <summary>
        /// Unadvise uses the cookie of the matched helper. Two subscriptions of the same handler
        /// are therefore unadvised one per call, in the order they were added.
        /// </summary>
        public void remove_RetornoEspecial(IGalvolioEvents_RetornoEspecialEventHandler handler)
        {
            int index, count;
            IGalvolioEvents_SinkHelper sinkHelper;

            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    count = m_aEventSinkHelpers.Count;
                    for (index = 0; index < count; index++)
                    {
                        sinkHelper = (IGalvolioEvents_SinkHelper)m_aEventSinkHelpers[index];

                        if (sinkHelper.m_RetornoEspecialDelegate != null && sinkHelper.m_RetornoEspecialDelegate.Equals(handler))
                        {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);

                            if (count == 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The handler value is not checked, so a null handler is accepted, advised and listed like
        /// any other.
        /// </summary>
        public void add_FcmEventoSlave(IGalvolioEvents_FcmEventoSlaveEventHandler handler)
        {
            IGalvolioEvents_SinkHelper sinkHelper;
            int cookie;

            lock (this)
            {
                if(m_ConnectionPoint == null)
                {
                    Init();
                }

                sinkHelper = new IGalvolioEvents_SinkHelper();
                cookie = 0;

                m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_FcmEventoSlaveDelegate = handler;

                m_aEventSinkHelpers.Add(sinkHelper);
            }
        }

        /// <summary>
        /// A teardown triggered here ends no other event's subscription, because it happens only
        /// when this was the last helper in the list.
        /// </summary>
        public void remove_FcmEventoSlave(IGalvolioEvents_FcmEventoSlaveEventHandler handler)
        {
            int index, count;
            IGalvolioEvents_SinkHelper sinkHelper;

            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    count = m_aEventSinkHelpers.Count;
                    for (index = 0; index < count; index++)
                    {
                        sinkHelper = (IGalvolioEvents_SinkHelper)m_aEventSinkHelpers[index];

                        if (sinkHelper.m_FcmEventoSlaveDelegate != null && sinkHelper.m_FcmEventoSlaveDelegate.Equals(handler))
                        {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);

                            if (count == 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The lock is taken on the provider instance, the same object every add_ and remove_ locks
        /// on. Subscriptions to different events are therefore serialised against each other as
        /// well as against their own removals.
        /// </summary>
        public void add_FcmErroDLL(IGalvolioEvents_FcmErroDLLEventHandler handler)
        {
            IGalvolioEvents_SinkHelper sinkHelper;
            int cookie;

            lock (this)
            {
                if(m_ConnectionPoint == null)
                {
                    Init();
                }

                sinkHelper = new IGalvolioEvents_SinkHelper();
                cookie = 0;

                m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_FcmErroDLLDelegate = handler;

                m_aEventSinkHelpers.Add(sinkHelper);
            }
        }

        /// <summary>
        /// Teardown releases only the connection point. The container stored by the constructor is
        /// kept, and that is what lets Init run again on a later subscription.
        /// </summary>
        public void remove_FcmErroDLL(IGalvolioEvents_FcmErroDLLEventHandler handler)
        {
            int index, count;
            IGalvolioEvents_SinkHelper sinkHelper;

            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    count = m_aEventSinkHelpers.Count;
                    for (index = 0; index < count; index++)
                    {
                        sinkHelper = (IGalvolioEvents_SinkHelper)m_aEventSinkHelpers[index];

                        if (sinkHelper.m_FcmErroDLLDelegate != null && sinkHelper.m_FcmErroDLLDelegate.Equals(handler))
                        {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);

                            if (count == 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Advises a new sink for the IdCodeAbasteceu handler on the same connection point the
        /// Fcm-named events use. There is one connection point for the whole provider, found in
        /// Init.
        /// </summary>
        public void add_IdCodeAbasteceu(IGalvolioEvents_IdCodeAbasteceuEventHandler handler)
        {
            IGalvolioEvents_SinkHelper sinkHelper;
            int cookie;

            lock (this)
            {
                if(m_ConnectionPoint == null)
                {
                    Init();
                }

                sinkHelper = new IGalvolioEvents_SinkHelper();
                cookie = 0;

                m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_IdCodeAbasteceuDelegate = handler;

                m_aEventSinkHelpers.Add(sinkHelper);
            }
        }

        /// <summary>
        /// Stops at the first match. Later helpers holding the same IdCodeAbasteceu handler stay
        /// advised until further calls remove them.
        /// </summary>
        public void remove_IdCodeAbasteceu(IGalvolioEvents_IdCodeAbasteceuEventHandler handler)
        {
            int index, count;
            IGalvolioEvents_SinkHelper sinkHelper;

            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    count = m_aEventSinkHelpers.Count;
                    for (index = 0; index < count; index++)
                    {
                        sinkHelper = (IGalvolioEvents_SinkHelper)m_aEventSinkHelpers[index];

                        if (sinkHelper.m_IdCodeAbasteceuDelegate != null && sinkHelper.m_IdCodeAbasteceuDelegate.Equals(handler))
                        {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);

                            if (count == 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Advise overwrites the zero in cookie, and only the value it returns is stored on the
        /// helper.
        /// </summary>
        public void add_IdCodeMudancaDeEstado(IGalvolioEvents_IdCodeMudancaDeEstadoEventHandler handler)
        {
            IGalvolioEvents_SinkHelper sinkHelper;
            int cookie;

            lock (this)
            {
                if(m_ConnectionPoint == null)
                {
                    Init();
                }

                sinkHelper = new IGalvolioEvents_SinkHelper();
                cookie = 0;

                m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_IdCodeMudancaDeEstadoDelegate = handler;

                m_aEventSinkHelpers.Add(sinkHelper);
            }
        }

        /// <summary>
        /// The stored field is tested for null before Equals is called on it, because helpers of
        /// other events leave this field null.
        /// </summary>
        public void remove_IdCodeMudancaDeEstado(IGalvolioEvents_IdCodeMudancaDeEstadoEventHandler handler)
        {
            int index, count;
            IGalvolioEvents_SinkHelper sinkHelper;

            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    count = m_aEventSinkHelpers.Count;
                    for (index = 0; index < count; index++)
                    {
                        sinkHelper = (IGalvolioEvents_SinkHelper)m_aEventSinkHelpers[index];

                        if (sinkHelper.m_IdCodeMudancaDeEstadoDelegate != null && sinkHelper.m_IdCodeMudancaDeEstadoDelegate.Equals(handler))
                        {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);

                            if (count == 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Nothing is deduplicated. Each call costs one Advise and one list entry, and
        /// remove_IdCodeVolume undoes them one at a time.
        /// </summary>
        public void add_IdCodeVolume(IGalvolioEvents_IdCodeVolumeEventHandler handler)
        {
            IGalvolioEvents_SinkHelper sinkHelper;
            int cookie;

            lock (this)
            {
                if(m_ConnectionPoint == null)
                {
                    Init();
                }

                sinkHelper = new IGalvolioEvents_SinkHelper();
                cookie = 0;

                m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_IdCodeVolumeDelegate = handler;

                m_aEventSinkHelpers.Add(sinkHelper);
            }
        }

        /// <summary>
        /// For example, with three helpers listed and this handler's helper at index 1, that entry
        /// is removed, count is 3, and the connection point is kept with two helpers left.
        /// </summary>
        public void remove_IdCodeVolume(IGalvolioEvents_IdCodeVolumeEventHandler handler)
        {
            int index, count;
            IGalvolioEvents_SinkHelper sinkHelper;

            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    count = m_aEventSinkHelpers.Count;
                    for (index = 0; index < count; index++)
                    {
                        sinkHelper = (IGalvolioEvents_SinkHelper)m_aEventSinkHelpers[index];

                        if (sinkHelper.m_IdCodeVolumeDelegate != null && sinkHelper.m_IdCodeVolumeDelegate.Equals(handler))
                        {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);

                            if (count == 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Advise and the list append both happen inside the lock. A remove_ call, which takes the
        /// same lock, never sees a helper that is advised but not yet listed.
        /// </summary>
        public void add_IdCodeTotalizador(IGalvolioEvents_IdCodeTotalizadorEventHandler handler)
        {
            IGalvolioEvents_SinkHelper sinkHelper;
            int cookie;

            lock (this)
            {
                if(m_ConnectionPoint == null)
                {
                    Init();
                }

                sinkHelper = new IGalvolioEvents_SinkHelper();
                cookie = 0;

                m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_IdCodeTotalizadorDelegate = handler;

                m_aEventSinkHelpers.Add(sinkHelper);
            }
        }

        /// <summary>
        /// Whether or not a match is found, the lock is held for the whole scan, so no subscription
        /// can be added or removed in the middle of it.
        /// </summary>
        public void remove_IdCodeTotalizador(IGalvolioEvents_IdCodeTotalizadorEventHandler handler)
        {
            int index, count;
            IGalvolioEvents_SinkHelper sinkHelper;

            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    count = m_aEventSinkHelpers.Count;
                    for (index = 0; index < count; index++)
                    {
                        sinkHelper = (IGalvolioEvents_SinkHelper)m_aEventSinkHelpers[index];

                        if (sinkHelper.m_IdCodeTotalizadorDelegate != null && sinkHelper.m_IdCodeTotalizadorDelegate.Equals(handler))
                        {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);

                            if (count == 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Each helper stores exactly one handler. Subscribing IdCodePrecoPorLitro and another
        /// event with handlers from the same object still produces two helpers and two cookies.
        /// </summary>
        public void add_IdCodePrecoPorLitro(IGalvolioEvents_IdCodePrecoPorLitroEventHandler handler)
        {
            IGalvolioEvents_SinkHelper sinkHelper;
            int cookie;

            lock (this)
            {
                if(m_ConnectionPoint == null)
                {
                    Init();
                }

                sinkHelper = new IGalvolioEvents_SinkHelper();
                cookie = 0;

                m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_IdCodePrecoPorLitroDelegate = handler;

                m_aEventSinkHelpers.Add(sinkHelper);
            }
        }

        /// <summary>
        /// After a teardown, m_aEventSinkHelpers is null, so a repeated remove_IdCodePrecoPorLitro
        /// is skipped by the null test rather than failing on the list.
        /// </summary>
        public void remove_IdCodePrecoPorLitro(IGalvolioEvents_IdCodePrecoPorLitroEventHandler handler)
        {
            int index, count;
            IGalvolioEvents_SinkHelper sinkHelper;

            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    count = m_aEventSinkHelpers.Count;
                    for (index = 0; index < count; index++)
                    {
                        sinkHelper = (IGalvolioEvents_SinkHelper)m_aEventSinkHelpers[index];

                        if (sinkHelper.m_IdCodePrecoPorLitroDelegate != null && sinkHelper.m_IdCodePrecoPorLitroDelegate.Equals(handler))
                        {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);

                            if (count == 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// When this is the first subscription since construction or since the last teardown, Init
        /// runs here and both fields are created before Advise is called.
        /// </summary>
        public void add_IdCodeNumAbastOff(IGalvolioEvents_IdCodeNumAbastOffEventHandler handler)
        {
            IGalvolioEvents_SinkHelper sinkHelper;
            int cookie;

            lock (this)
            {
                if(m_ConnectionPoint == null)
                {
                    Init();
                }

                sinkHelper = new IGalvolioEvents_SinkHelper();
                cookie = 0;

                m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_IdCodeNumAbastOffDelegate = handler;

                m_aEventSinkHelpers.Add(sinkHelper);
            }
        }

        /// <summary>
        /// Removal happens in list order, so the earliest IdCodeNumAbastOff subscription of an
        /// equal handler goes first.
        /// </summary>
        public void remove_IdCodeNumAbastOff(IGalvolioEvents_IdCodeNumAbastOffEventHandler handler)
        {
            int index, count;
            IGalvolioEvents_SinkHelper sinkHelper;

            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    count = m_aEventSinkHelpers.Count;
                    for (index = 0; index < count; index++)
                    {
                        sinkHelper = (IGalvolioEvents_SinkHelper)m_aEventSinkHelpers[index];

                        if (sinkHelper.m_IdCodeNumAbastOffDelegate != null && sinkHelper.m_IdCodeNumAbastOffDelegate.Equals(handler))
                        {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);

                            if (count == 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The helper is created fresh for each call and owned by the list from the append onwards.
        /// The list entry is the only place its cookie is kept.
        /// </summary>
        public void add_IdCodeValorBombaAbast(IGalvolioEvents_IdCodeValorBombaAbastEventHandler handler)
        {
            IGalvolioEvents_SinkHelper sinkHelper;
            int cookie;

            lock (this)
            {
                if(m_ConnectionPoint == null)
                {
                    Init();
                }

                sinkHelper = new IGalvolioEvents_SinkHelper();
                cookie = 0;

                m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_IdCodeValorBombaAbastDelegate = handler;

                m_aEventSinkHelpers.Add(sinkHelper);
            }
        }

        /// <summary>
        /// The index reached when a match is found is the helper's current position in the shared
        /// list, which shifts as helpers of any event are removed ahead of it.
        /// </summary>
        public void remove_IdCodeValorBombaAbast(IGalvolioEvents_IdCodeValorBombaAbastEventHandler handler)
        {
            int index, count;
            IGalvolioEvents_SinkHelper sinkHelper;

            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    count = m_aEventSinkHelpers.Count;
                    for (index = 0; index < count; index++)
                    {
                        sinkHelper = (IGalvolioEvents_SinkHelper)m_aEventSinkHelpers[index];

                        if (sinkHelper.m_IdCodeValorBombaAbastDelegate != null && sinkHelper.m_IdCodeValorBombaAbastDelegate.Equals(handler))
                        {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);

                            if (count == 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Subscribing here after a full teardown reuses the stored container but looks up a new
        /// connection point and creates a new list.
        /// </summary>
        public void add_IdCodeConfigMab(IGalvolioEvents_IdCodeConfigMabEventHandler handler)
        {
            IGalvolioEvents_SinkHelper sinkHelper;
            int cookie;

            lock (this)
            {
                if(m_ConnectionPoint == null)
                {
                    Init();
                }

                sinkHelper = new IGalvolioEvents_SinkHelper();
                cookie = 0;

                m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_IdCodeConfigMabDelegate = handler;

                m_aEventSinkHelpers.Add(sinkHelper);
            }
        }

        /// <summary>
        /// The same handler subscribed to another event does not match here, because only the
        /// IdCodeConfigMab field of each helper is compared.
        /// </summary>
        public void remove_IdCodeConfigMab(IGalvolioEvents_IdCodeConfigMabEventHandler handler)
        {
            int index, count;
            IGalvolioEvents_SinkHelper sinkHelper;

            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    count = m_aEventSinkHelpers.Count;
                    for (index = 0; index < count; index++)
                    {
                        sinkHelper = (IGalvolioEvents_SinkHelper)m_aEventSinkHelpers[index];

                        if (sinkHelper.m_IdCodeConfigMabDelegate != null && sinkHelper.m_IdCodeConfigMabDelegate.Equals(handler))
                        {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);

                            if (count == 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// As with every add_ method, a failure in Init or Advise propagates to the caller and no
        /// helper is listed for this handler.
        /// </summary>
        public void add_IdCodeInfoEvento(IGalvolioEvents_IdCodeInfoEventoEventHandler handler)
        {
            IGalvolioEvents_SinkHelper sinkHelper;
            int cookie;

            lock (this)
            {
                if(m_ConnectionPoint == null)
                {
                    Init();
                }

                sinkHelper = new IGalvolioEvents_SinkHelper();
                cookie = 0;

                m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_IdCodeInfoEventoDelegate = handler;

                m_aEventSinkHelpers.Add(sinkHelper);
            }
        }

        /// <summary>
        /// Leaves the list untouched when the handler is not found, so unmatched calls have no
        /// effect on other subscriptions.
        /// </summary>
        public void remove_IdCodeInfoEvento(IGalvolioEvents_IdCodeInfoEventoEventHandler handler)
        {
            int index, count;
            IGalvolioEvents_SinkHelper sinkHelper;

            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    count = m_aEventSinkHelpers.Count;
                    for (index = 0; index < count; index++)
                    {
                        sinkHelper = (IGalvolioEvents_SinkHelper)m_aEventSinkHelpers[index];

                        if (sinkHelper.m_IdCodeInfoEventoDelegate != null && sinkHelper.m_IdCodeInfoEventoDelegate.Equals(handler))
                        {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);

                            if (count == 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The cookie and the IdCodeErroCrcTab handler are both written before the helper is
        /// appended, so a listed helper is always complete.
        /// </summary>
        public void add_IdCodeErroCrcTab(IGalvolioEvents_IdCodeErroCrcTabEventHandler handler)
        {
            IGalvolioEvents_SinkHelper sinkHelper;
            int cookie;

            lock (this)
            {
                if(m_ConnectionPoint == null)
                {
                    Init();
                }

                sinkHelper = new IGalvolioEvents_SinkHelper();
                cookie = 0;

                m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_IdCodeErroCrcTabDelegate = handler;

                m_aEventSinkHelpers.Add(sinkHelper);
            }
        }

        /// <summary>
        /// Teardown runs only when the removed helper was the sole entry, whichever event it
        /// belonged to.
        /// </summary>
        public void remove_IdCodeErroCrcTab(IGalvolioEvents_IdCodeErroCrcTabEventHandler handler)
        {
            int index, count;
            IGalvolioEvents_SinkHelper sinkHelper;

            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    count = m_aEventSinkHelpers.Count;
                    for (index = 0; index < count; index++)
                    {
                        sinkHelper = (IGalvolioEvents_SinkHelper)m_aEventSinkHelpers[index];

                        if (sinkHelper.m_IdCodeErroCrcTabDelegate != null && sinkHelper.m_IdCodeErroCrcTabDelegate.Equals(handler))
                        {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);

                            if (count == 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Like the other add_ methods, this one can be called repeatedly; each call grows the
        /// shared list by one helper.
        /// </summary>
        public void add_IdCodeRetornoAbatFlash(IGalvolioEvents_IdCodeRetornoAbatFlashEventHandler handler)
        {
            IGalvolioEvents_SinkHelper sinkHelper;
            int cookie;

            lock (this)
            {
                if(m_ConnectionPoint == null)
                {
                    Init();
                }

                sinkHelper = new IGalvolioEvents_SinkHelper();
                cookie = 0;

                m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_IdCodeRetornoAbatFlashDelegate = handler;

                m_aEventSinkHelpers.Add(sinkHelper);
            }
        }

        /// <summary>
        /// A call after the last removal finds m_aEventSinkHelpers null and returns without
        /// touching the released connection point.
        /// </summary>
        public void remove_IdCodeRetornoAbatFlash(IGalvolioEvents_IdCodeRetornoAbatFlashEventHandler handler)
        {
            int index, count;
            IGalvolioEvents_SinkHelper sinkHelper;

            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    count = m_aEventSinkHelpers.Count;
                    for (index = 0; index < count; index++)
                    {
                        sinkHelper = (IGalvolioEvents_SinkHelper)m_aEventSinkHelpers[index];

                        if (sinkHelper.m_IdCodeRetornoAbatFlashDelegate != null && sinkHelper.m_IdCodeRetornoAbatFlashDelegate.Equals(handler))
                        {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);

                            if (count == 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Stores the source object's connection point container and does nothing else; no COM call
        /// happens until the first add_. The explicit cast throws InvalidCastException if the
        /// object does not implement IConnectionPointContainer.
        /// </summary>
        public IGalvolioEvents_EventProvider(object objectWithConnectionPointContainer)
        {
            m_ConnectionPointContainer = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)objectWithConnectionPointContainer;
        }

        public void Dispose()
        {
            // Finalize runs first; GC.SuppressFinalize then keeps the runtime from calling the
            // finalizer again for this instance.
            Finalize();
            GC.SuppressFinalize(this);
        }
    }
}
