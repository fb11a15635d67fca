/*
 * Base class for a record whose parts are filled in through chained calls. Criar makes an empty T
 * through its parameterless constructor. Each ComX method stores one value on the current instance
 * and then returns whatever the derived class's Build makes from the current properties. The type
 * parameter is the derived class itself, so every call in the chain returns the concrete type. The
 * long constructor lets a derived Build pass all stored values to a new object in one step. Most
 * setters overwrite without a check, but a few drop a value that HelperObject.IsNull flags and
 * keep the earlier one.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Classes
{
    /// <summary>
    /// T must derive from Registro20&lt;T&gt; and have a public parameterless constructor. The
    /// first rule lets the ComX methods return T, and the second is what Criar relies on.
    /// </summary>
    public abstract class Registro20<T>
        where T : Registro20<T>, new()
    {
        /// <summary>
        /// Starting point of a chain. For example, for a derived type X,
        /// X.Criar().ComRegistro22(r).ComRegistros28(list) returns an X holding both values. Every
        /// property starts at its default until a ComX call or the full constructor sets it.
        /// </summary>
        public static T Criar()
        {
            return new T();
        }

        /// <summary>
        /// Each derived class decides what every ComX call returns, and the base does not say
        /// whether that is this instance or a copy. Callers should keep the returned value rather
        /// than the object they called on.
        /// </summary>
        protected abstract T Build();

        /// <summary>
        /// Reached through the derived parameterless constructors, which Criar invokes through new
        /// T().
        /// </summary>
        protected Registro20()
        {
        }

        /// <summary>
        /// Takes the records in one call so that a derived Build can carry the current state into a
        /// new object. Parameters are positional, so any change to their order must be matched at
        /// every call site.
        /// </summary>
        protected Registro20(
            IEnumerable<Registro20C> registros20c,
            IRegistro registro21,
            IEnumerable<Registro21C> registros21c,
            Registro22 registro22,
            IRegistro registro23,
            Registro24 registro24,
            Registro25 registro25,
            Registro26 registro26,
            Registro27 registro27,
            IEnumerable<Registro28> registros28,
            Registro30 registro30,
            Registro31 registro31,
            IEnumerable<Registro32> registros32,
            Registro34 registro34,
            Registro35 registro35,
            IRegistro registro36,
            Registro37 registro37,
            IEnumerable<Registro38> registros38,
            IEnumerable<Registro41> registros41,
            IEnumerable<Registro42> registros42,
            IEnumerable<Registro44> registros44,
            Registro45 registro45,
            IEnumerable<Registro46> registros46,
            IRegistro47 registro47,
            IEnumerable<Registro50> registros50,
            IEnumerable<Registro58> registros58,
            IEnumerable<Registro59> registros59,
            Registro60 registro60)
        {
            // Values are stored exactly as given. Unlike the guarded ComX methods, there is no
            // null check here, so a null argument leaves that property null.
            Registros20C = registros20c;
            Registro21 = registro21;
            Registros21C = registros21c;
            Registro22 = registro22;
            Registro23 = registro23;
            Registro24 = registro24;
            Registro25 = registro25;
            Registro26 = registro26;
            Registro27 = registro27;
            Registros28 = registros28;
            Registro30 = registro30;
            Registro31 = registro31;
            Registros32 = registros32;
            Registro34 = registro34;
            Registro35 = registro35;
            Registro36 = registro36;
            Registro37 = registro37;
            Registros38 = registros38;
            Registros41 = registros41;
            Registros42 = registros42;
            Registros44 = registros44;
            Registro45 = registro45;
            Registros46 = registros46;
            Registro47 = registro47;
            Registros50 = registros50;
            Registros58 = registros58;
            Registros59 = registros59;
            Registro60 = registro60;
        }

        /// <summary>
        /// Anyone can read these properties, but only this class and its subclasses can write them.
        /// Outside code changes them only through the ComX methods or the constructor.
        /// </summary>
        public IEnumerable<Registro20C> Registros20C { get; protected set; }

        public IRegistro Registro21 { get; protected set; }

        public IEnumerable<Registro21C> Registros21C { get; protected set; }

        public Registro22 Registro22 { get; protected set; }

        public IRegistro Registro23 { get; protected set; }

        public Registro24 Registro24 { get; protected set; }

        public Registro25 Registro25 { get; protected set; }

        public Registro26 Registro26 { get; protected set; }

        public Registro27 Registro27 { get; protected set; }

        public IEnumerable<Registro28> Registros28 { get; protected set; }

        public Registro30 Registro30 { get; protected set; }

        public Registro31 Registro31 { get; protected set; }

        public IEnumerable<Registro32> Registros32 { get; protected set; }

        public Registro34 Registro34 { get; protected set; }

        public Registro35 Registro35 { get; protected set; }

        public IRegistro Registro36 { get; protected set; }

        public Registro37 Registro37 { get; protected set; }

        public IEnumerable<Registro38> Registros38 { get; protected set; }

        public IEnumerable<Registro41> Registros41 { get; protected set; }

        public IEnumerable<Registro42> Registros42 { get; protected set; }

        public IEnumerable<Registro44> Registros44 { get; protected set; }

        public Registro45 Registro45 { get; protected set; }

        public IEnumerable<Registro46> Registros46 { get; protected set; }

        public IRegistro47 Registro47 { get; protected set; }

        public IEnumerable<Registro49> Registros49 { get; protected set; }

        public IEnumerable<Registro50> Registros50 { get; protected set; }

        public IEnumerable<Registro58> Registros58 { get; protected set; }

        public IEnumerable<Registro59> Registros59 { get; protected set; }

        public Registro60 Registro60 { get; protected set; }

        /// <summary>
        /// Pattern shared by the unguarded ComX methods: the argument, null included, replaces the
        /// current value on this instance before Build runs, so Build sees it. For example,
        /// ComRegistros20C(null) clears a list set earlier.
        /// </summary>
        public T ComRegistros20C(IEnumerable<Registro20C> registros20c)
        {
            Registros20C = registros20c;
            return Build();
        }

        public T ComRegistro21(IRegistro registro21)
        {
            Registro21 = registro21;
            return Build();
        }

        public T ComRegistros21C(IEnumerable<Registro21C> registros21c)
        {
            Registros21C = registros21c;
            return Build();
        }

        public T ComRegistro22(Registro22 registro22)
        {
            Registro22 = registro22;
            return Build();
        }

        /// <summary>
        /// Guarded setter: when HelperObject.IsNull flags registro23, Registro23 keeps its earlier
        /// value and Build still runs, so the chain goes on. A call with null therefore cannot
        /// clear this property.
        /// </summary>
        public T ComRegistro23(IRegistro registro23)
        {
            if (HelperObject.IsNull(registro23))
                return Build();

            Registro23 = registro23;
            return Build();
        }

        /// <summary>
        /// Same guard as ComRegistro23: a flagged argument is ignored and Registro24 keeps whatever
        /// it held before.
        /// </summary>
        public T ComRegistro24(Registro24 registro24)
        {
            if (HelperObject.IsNull(registro24))
                return Build();

            Registro24 = registro24;
            return Build();
        }

        public T ComRegistro25(Registro25 registro25)
        {
            Registro25 = registro25;
            return Build();
        }

        /// <summary>
        /// Same guard as ComRegistro23, applied to Registro26.
        /// </summary>
        public T ComRegistro26(Registro26 registro26)
        {
            if (HelperObject.IsNull(registro26))
                return Build();

            Registro26 = registro26;
            return Build();
        }

        /// <summary>
        /// Same guard as ComRegistro23, applied to Registro27.
        /// </summary>
        public T ComRegistro27(Registro27 registro27)
        {
            if (HelperObject.IsNull(registro27))
                return Build();

            Registro27 = registro27;
            return Build();
        }

        public T ComRegistros28(IEnumerable<Registro28> registros28)
        {
            Registros28 = registros28;
            return Build();
        }

        public T ComRegistro30(Registro30 registro30)
        {
            Registro30 = registro30;
            return Build();
        }

        public T ComRegistro31(Registro31 registro31)
        {
            Registro31 = registro31;
            return Build();
        }

        public T ComRegistros32(IEnumerable<Registro32> registros32)
        {
            Registros32 = registros32;
            return Build();
        }

        public T ComRegistro34(Registro34 registro34)
        {
            Registro34 = registro34;
            return Build();
        }

        public T ComRegistro35(Registro35 registro35)
        {
            Registro35 = registro35;
            return Build();
        }

        public T ComRegistro36(IRegistro registro36)
        {
            Registro36 = registro36;
            return Build();
        }

        /// <summary>
        /// Same guard as ComRegistro23, applied to Registro37. This is the last guarded setter; the
        /// ones after it overwrite with any value.
        /// </summary>
        public T ComRegistro37(Registro37 registro37)
        {
            if (HelperObject.IsNull(registro37))
                return Build();

            Registro37 = registro37;
            return Build();
        }

        public T ComRegistros38(IEnumerable<Registro38> registros38)
        {
            Registros38 = registros38;
            return Build();
        }

        public T ComRegistros41(IEnumerable<Registro41> registros41)
        {
            Registros41 = registros41;
            return Build();
        }

        public T ComRegistros42(IEnumerable<Registro42> registros42)
        {
            Registros42 = registros42;
            return Build();
        }

        public T ComRegistros44(IEnumerable<Registro44> registros44)
        {
            Registros44 = registros44;
            return Build();
        }

        public T ComRegistro45(Registro45 registro45)
        {
            Registro45 = registro45;
            return Build();
        }

        public T ComRegistros46(IEnumerable<Registro46> registros46)
        {
            Registros46 = registros46;
            return Build();
        }

        public T ComRegistro47(IRegistro47 registro47)
        {
            Registro47 = registro47;
            return Build();
        }

        public T ComRegistros49(IEnumerable<Registro49> registros49)
        {
            Registros49 = registros49;
            return Build();
        }

        public T ComRegistros50(IEnumerable<Registro50> registros50)
        {
            Registros50 = registros50;
            return Build();
        }

        public T ComRegistros58(IEnumerable<Registro58> registros58)
        {
            Registros58 = registros58;
            return Build();
        }

        public T ComRegistros59(IEnumerable<Registro59> registros59)
        {
            Registros59 = registros59;
            return Build();
        }

        /// <summary>
        /// Like every other setter, this one returns Build's result, so the ComX calls can come in
        /// any order and any number of times. With repeated calls on one property, the last value
        /// wins.
        /// </summary>
        public T ComRegistro60(Registro60 registro60)
        {
            Registro60 = registro60;
            return Build();
        }
    }
}
