/*
 * Declares the private delegate fields that store the subscribers of the factory's events. A plain
 * EventHandler field passes only EventArgs to its handlers, while an EventHandler<T> field passes
 * the typed arguments named in its type. Each field is null until a handler is added and becomes a
 * multicast delegate once several are, so whatever invokes a field must check it for null first.
 */
namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes
{
    using System;
    using MelriRa.Infrastructure.Crosscutting.Ecf.Events;

    /// <summary>
    /// The delegates that the factory's events keep their handlers in (their add and remove
    /// accessors name them); the raisers invoke them.
    /// </summary>
    public partial class EcfFactory<T>
    {
        private EventHandler WP7uxtGM6c;

        /// <summary>
        /// Handlers subscribed here receive an EcfDepoisEmitirLeituraMemoriaFiscalEventArgs
        /// instance as their second argument.
        /// </summary>
        private EventHandler<EcfDepoisEmitirLeituraMemoriaFiscalEventArgs> ddputNdFLQ;

        private EventHandler UgLuvVNISa;

        private EventHandler<EcfDepoisGerarArquivoMemoriaFiscalEventArgs> gnoups302J;

        private EventHandler H0luHqvuhI;

        private EventHandler<EcfDepoisGerarArquivoMemoriaFitaDetalheEventArgs> R9runqYLhK;

        private EventHandler FTau655hPM;

        private EventHandler<EcfDepoisGerarArquivoMemoriaTotalEventArgs> Xu0uk2nDsx;

        private EventHandler UypuOQuegW;

        private EventHandler<EcfDepoisGerarArquivoEspelhoMemoriaFitaDetalheEventArgs> V8LuJ56Hpl;

        private EventHandler cTduBFCQoa;

        private EventHandler<EcfDepoisGerarArquivoBinarioMemoriaFiscalEventArgs> X6PuIWWhoT;

        private EventHandler t5Eu9UCNug;

        private EventHandler<EcfDepoisGerarArquivoBinarioMemoriaFitaDetalheEventArgs> WTMu7QpaGO;

        /// <summary>
        /// Unlike its neighbours, this typed field is not preceded by a plain EventHandler field.
        /// </summary>
        private EventHandler<EcfDepoisCarregarDadosReducaoZEventArgs> VKCuqEKojB;

        private EventHandler Q3SuNb7CTN;

        private EventHandler<EcfDepoisAbrirRelatorioGerencialEventArgs> umouYOjCrq;

        private EventHandler epeusBNKmj;

        private EventHandler fr7uLUdSwR;

        private EventHandler at2u1YxGVf;

        /// <summary>
        /// This is the only field here whose argument type is DataHoraEventArgs rather than an
        /// Ecf-prefixed class.
        /// </summary>
        private EventHandler<DataHoraEventArgs> vECu5ReX74;

        private EventHandler FQ1uZ5eUPR;

        private EventHandler<EcfDepoisTotalizarCupomFiscalEventArgs> ianaT1l87c;

        /// <summary>
        /// This is the only field whose argument type is an EcfAntes class; the other typed fields
        /// use EcfDepois classes or DataHoraEventArgs.
        /// </summary>
        private EventHandler<EcfAntesEfetuarPagamentoCupomFiscalEventArgs> NTvaGl6XrH;

        private EventHandler<EcfDepoisEfetuarPagamentoCupomFiscalEventArgs> hkaafiP6sp;

        private EventHandler qqaaQl3thP;

        private EventHandler<EcfDepoisEncerrarCupomFiscalEventArgs> poTaK5pfBV;

        private EventHandler BExa85ZBUY;

        private EventHandler<EcfDepoisCancelarCupomFiscalEventArgs> xH5aiyDRD5;

        private EventHandler RuCaAuA9iK;

        private EventHandler<EcfDepoisCancelarItemCupomFiscalEventArgs> SrVaS3C8db;

        private EventHandler pZ9aC8N0k9;

        private EventHandler<EcfDepoisAbrirComprovanteNaoFiscalEventArgs> U6jawIm0kS;

        private EventHandler l9iaXGjOJi;

        private EventHandler<EcfDepoisRegistrarItemComprovanteNaoFiscalEventArgs> Qr6aPWeTTF;

        private EventHandler fUqaEpRmDA;

        private EventHandler<EcfDepoisTotalizarComprovanteNaoFiscalEventArgs> MciarPuKev;

        private EventHandler J2WazVAoBX;

        private EventHandler<EcfDepoisEfetuarPagamentoComprovanteNaoFiscalEventArgs> TSQubcowRq;

        private EventHandler vgqu4TMY4y;

        private EventHandler<EcfDepoisEncerrarComprovanteNaoFiscalEventArgs> rxluosT2uV;

        private EventHandler EPMuUOp03u;

        private EventHandler<EcfDepoisCancelarComprovanteNaoFiscalEventArgs> NZfuyUQIND;

        /// <summary>
        /// From here to the end every field is a plain EventHandler, so its handlers get no typed
        /// data.
        /// </summary>
        private EventHandler OSAuMWTKCL;

        private EventHandler rB1aeIEbAe;

        private EventHandler ISZax5u4Nk;

        private EventHandler cklatNkNOQ;

        private EventHandler V73avTtu8E;

        private EventHandler T00apn9PNG;

        private EventHandler IFdaHxPcZZ;
    }
}
