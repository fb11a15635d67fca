namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Xml.Serialization;
    using MelriRa.Infrastructure.Crosscutting.Ecf.Events;
    using MelriRa.Infrastructure.Crosscutting.Ecf.Exceptions;
    using MelriRa.Infrastructure.Crosscutting.Ecf.Interfaces;
    /// <summary>
    /// Implementação da interface IEcfFactory
    /// </summary>
    /// <typeparam Name="T">Tipo de Marca</typeparam>
    public partial class EcfFactory<T> : IEcfFactory where T : IEcfMarcaFactory, new()
    {
        /// <summary>
        /// Status do encarregado da impressora
        /// </summary>
        public event EventHandler<EcfDocumentoAbertoEventArgs> DocumentoAbertoEvent;

        /// <summary>
        /// Status da Impressora
        /// </summary>
        public event EventHandler<BooleanEventArgs> LigadoEvent;

        /// <summary>
        /// Status do encarregado da impressora
        /// </summary>
        public event EventHandler<EcfErroEventArgs> ErroEvent;

        /// <summary>
        /// Status do encarregado da impressora
        /// </summary>
        public event EventHandler<EcfEstadoDocumentoAbertoEventArgs> EstadoDocumentoAbertoEvent;

        /// <summary>
        /// Status da Impressora
        /// </summary>
        public event EventHandler<BooleanEventArgs> FimPapelEvent;

        /// <summary>
        /// Status da Impressora
        /// </summary>
        public event EventHandler<BooleanEventArgs> GavetaAbertaEvent;

        /// <summary>
        /// Status da Impressora
        /// </summary>
        public event EventHandler<BooleanEventArgs> AguardandoRetiradaDoPapelEvent;

        /// <summary>
        /// Status da Impressora
        /// </summary>
        public event EventHandler<BooleanEventArgs> JornadaFiscalAbertaEvent;

        /// <summary>
        /// Status da Impressora
        /// </summary>
        public event EventHandler<BooleanEventArgs> PoucoPapelEvent;

        /// <summary>
        /// Status da Impressora
        /// </summary>
        public event EventHandler<BooleanEventArgs> ReducaoZEmitidaHojeEvent;

        /// <summary>
        /// Status da Impressora
        /// </summary>
        public event EventHandler<BooleanEventArgs> ReducaoZPendenteEvent;

        /// <summary>
        /// Status da Impressora
        /// </summary>
        public event EventHandler<BooleanEventArgs> TampaAbertaEvent;

        /// <summary>
        /// Status da Impressora
        /// </summary>
        public event EventHandler<DataHoraEventArgs> DataHoraEvent;
    }
}
