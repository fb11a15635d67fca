/*
 * Holds a reservation record as an entity and assembles it through a chained copy builder. Criar
 * returns a blank instance; each Com* method writes one value onto the instance it is called on,
 * then Build copies every field into a new instance through the full constructor. Only that
 * constructor registers search terms, from LocatorId, IdReserva and the guest's first name. Rooms,
 * Guest and Payment are copied as references, so every instance in a chain shares the same
 * objects.
 */
using System;
using System.Collections.Generic;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Hunit
{
    [CollectionName("ReservasHunit")]
    public class ReservaHunit : Entity
    {
        private string _hotelId;
        private string _portalId;
        private string _idReserva;
        private string _status;
        private DateTime _createDateTime;
        private DateTime _cancellationDateTime;
        private int _paymentType;
        private string _remark;
        private string _currencyCode;
        private string _locatorId;
        private string _totalValue;
        private IEnumerable<Rooms> _rooms;
        private Guest _guest;
        private IEnumerable<Payment> _payment;
        private string _collectType;
        private int _sequenciaNumeracao;

        /// <summary>
        /// Used by Criar; it sets no fields and adds no search terms.
        /// </summary>
        private ReservaHunit()
        {
        }

        /// <summary>
        /// Only Build calls this, leaving ativo, versao and id at their defaults, so each built
        /// copy starts active with a default version and ObjectId rather than those of its source.
        /// </summary>
        private ReservaHunit(string hotelId, string portalId, string idReserva, string status, DateTime createDateTime, DateTime cancellationDateTime, int paymentType, string remark, string currencyCode, string locatorId, string totalValue, IEnumerable<Rooms> rooms, Guest guest, IEnumerable<Payment> payment, string collectType, int sequenciaNumeracao, bool ativo = true, TimeSpan versao = default(TimeSpan), ObjectId id = default(ObjectId))
            : base(ativo, versao, id)
        {
            HotelId = hotelId;
            IdReserva = idReserva;
            PortalId = portalId;
            Status = status;
            CreateDateTime = createDateTime;
            CancellationDateTime = cancellationDateTime;
            PaymentType = paymentType;
            Remark = remark;
            CurrencyCode = currencyCode;
            LocatorId = locatorId;
            TotalValue = totalValue;
            Status = status;
            Rooms = rooms;
            Guest = guest;
            Payment = payment;
            CollectType = collectType;
            SequenciaNumeracao = sequenciaNumeracao;
            // Search terms are added after every property is set because they read LocatorId,
            // IdReserva and Guest; a null Guest or FirstName passes null here instead of going
            // through ToStringEmptyWhenNull.
            AdicionarInformacaoPesquisa(LocatorId.ToStringEmptyWhenNull());
            AdicionarInformacaoPesquisa(IdReserva.ToStringEmptyWhenNull());
            AdicionarInformacaoPesquisa(Guest?.FirstName?.ToStringEmptyWhenNull());
        }

        public virtual string HotelId { get => _hotelId; set => _hotelId = value; }
        public virtual string PortalId { get => _portalId; set => _portalId = value; }
        public virtual string IdReserva { get => _idReserva; set => _idReserva = value; }
        public virtual string Status { get => _status; set => _status = value; }
        public virtual DateTime CreateDateTime { get => _createDateTime; set => _createDateTime = value; }
        public virtual DateTime CancellationDateTime { get => _cancellationDateTime; set => _cancellationDateTime = value; }
        public virtual int PaymentType { get => _paymentType; set => _paymentType = value; }
        public virtual string Remark { get => _remark; set => _remark = value; }
        public virtual string CurrencyCode { get => _currencyCode; set => _currencyCode = value; }
        public virtual string LocatorId { get => _locatorId; set => _locatorId = value; }
        public virtual string TotalValue { get => _totalValue; set => _totalValue = value; }
        public virtual IEnumerable<Rooms> Rooms { get => _rooms; set => _rooms = value; }
        public virtual Guest Guest { get => _guest; set => _guest = value; }
        public virtual IEnumerable<Payment> Payment { get => _payment; set => _payment = value; }
        public virtual string CollectType { get => _collectType; set => _collectType = value; }
        public virtual int SequenciaNumeracao { get => _sequenciaNumeracao; set => _sequenciaNumeracao = value; }

        /// <summary>
        /// Clears Ativo on this instance only; a later Com* call returns a copy that is active
        /// again, because Build does not pass Ativo on.
        /// </summary>
        public virtual void Inativar()
        {
            Ativo = false;
        }

        /// <summary>
        /// The instance this is called on keeps the new value as well. Example:
        /// Criar().ComHotelId("h").ComId("7") sets HotelId on the blank instance and builds copy A,
        /// then sets IdReserva on A and builds copy B holding both values, with "7" among its
        /// search terms.
        /// </summary>
        protected virtual ReservaHunit Build()
        {
            return new ReservaHunit(HotelId, PortalId, IdReserva, Status, CreateDateTime, CancellationDateTime, PaymentType, Remark, CurrencyCode, LocatorId, TotalValue, Rooms, Guest, Payment, CollectType, SequenciaNumeracao);
        }

        /// <summary>
        /// Starts a chain; the result has no search terms until a Com* call builds a copy.
        /// </summary>
        public static ReservaHunit Criar()
        {
            return new ReservaHunit();
        }

        /// <summary>
        /// Every Com* method works this way: set one property on this instance, then return a new
        /// copy whose search terms reflect all current values.
        /// </summary>
        public virtual ReservaHunit ComHotelId(string hotelId)
        {
            HotelId = hotelId;
            return Build();
        }

        public virtual ReservaHunit ComPortalId(string portalId)
        {
            PortalId = portalId;
            return Build();
        }

        public virtual ReservaHunit ComId(string id)
        {
            IdReserva = id;
            return Build();
        }

        public virtual ReservaHunit ComStatus(string status)
        {
            Status = status;
            return Build();
        }

        public virtual ReservaHunit ComCreateDateTime(DateTime createDateTime)
        {
            CreateDateTime = createDateTime;
            return Build();
        }

        public virtual ReservaHunit ComCancellationDateTime(DateTime cancellationDateTime)
        {
            CancellationDateTime = cancellationDateTime;
            return Build();
        }

        public virtual ReservaHunit ComPaymentType(int paymentType)
        {
            PaymentType = paymentType;
            return Build();
        }

        public virtual ReservaHunit ComRemark(string remark)
        {
            Remark = remark;
            return Build();
        }

        public virtual ReservaHunit ComCurrencyCode(string currencyCode)
        {
            CurrencyCode = currencyCode;
            return Build();
        }

        /// <summary>
        /// The new LocatorId reaches the search terms only on the returned copy; this instance
        /// keeps the terms registered when it was built.
        /// </summary>
        public virtual ReservaHunit ComLocatorId(string locatorId)
        {
            LocatorId = locatorId;
            return Build();
        }

        public virtual ReservaHunit ComTotalValue(string totalValue)
        {
            TotalValue = totalValue;
            return Build();
        }

        public virtual ReservaHunit ComRooms(IEnumerable<Rooms> rooms)
        {
            Rooms = rooms;
            return Build();
        }

        public virtual ReservaHunit ComGuest(Guest guest)
        {
            Guest = guest;
            return Build();
        }

        public virtual ReservaHunit ComPayment(IEnumerable<Payment> payment)
        {
            Payment = payment;
            return Build();
        }

        public virtual ReservaHunit ComCollectType(string collectType)
        {
            CollectType = collectType;
            return Build();
        }

        public virtual ReservaHunit ComSequenciaNumeracao(int sequenciaNumeracao)
        {
            SequenciaNumeracao = sequenciaNumeracao;
            return Build();
        }
    }
}
