/*
 * Wraps the bank class chosen by a FEBRABAN code and forwards every member to it. The constructor
 * looks the code up in a static table of factories and builds one instance, which the wrapper
 * keeps for its lifetime. Several codes share a class, so the reported Codigo can differ from the
 * one passed in: new Banco(353) reports 33, the code that BancoSantander gives its base.
 */
using System;
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Banco
{
    /// <summary>
    /// The bank of a FEBRABAN code: every call goes to that bank's own class. A code of no bank
    /// that slips are issued for is refused.
    /// </summary>
    public class Banco : IBanco
    {
        /// <summary>
        /// Factories rather than instances, so each Banco gets its own bank object.
        /// </summary>
        private static readonly Dictionary<int, Func<IBanco>> PorCodigo = new Dictionary<int, Func<IBanco>>
        {
            { Bancos.BancoDoBrasil, () => new BancoBrasil() },
            { Bancos.BancoDoNordeste, () => new BancoNordeste() },
            { Bancos.Santander, () => new BancoSantander() },
            { Bancos.SantanderMaringa, () => new BancoSantander() },
            { Bancos.SantanderArgentina, () => new BancoSantander() },
            { Bancos.Banrisul, () => new BancoBanrisul() },
            { Bancos.BancoDoEstadoDeSergipe, () => new BancoBanese() },
            { Bancos.BcoIntermedium, () => new BancoIntermedium() },
            { Bancos.BancoAilos, () => new BancoAilos() },
            { Bancos.BcoCredisis, () => new BancoCredisis() },
            { Bancos.CaixaEconomica, () => new BancoCaixa() },
            { Bancos.BcoCresol, () => new BancoCresol() },
            { Bancos.Unicred, () => new BancoUnicred() },
            { Bancos.BTGPactual, () => new BancoBtg() },
            { Bancos.Bradesco, () => new BancoBradesco() },
            { Bancos.Itau, () => new BancoItau() },
            { Bancos.Hsbc, () => new BancoHsbc() },
            { Bancos.BancoSafra, () => new BancoSafra() },
            { Bancos.BcoDaycoval, () => new BancoDaycoval() },
            { Bancos.Sicredi, () => new BancoSicredi() },
            { Bancos.Sicoob, () => new BancoSicoob() }
        };

        private readonly IBanco _banco;

        public Banco(int codigo)
        {
            // An unlisted code, such as 999, throws before any bank is built.
            if (!PorCodigo.TryGetValue(codigo, out var criar))
                throw new Exception("Banco não implementado: " + codigo);

            _banco = criar();
        }

        public int Codigo => _banco.Codigo;
        public string Digito => _banco.Digito;
        public string Nome => _banco.Nome;

        public void ValidaBoleto(Boleto.Boleto boleto) => _banco.ValidaBoleto(boleto);
        public string FormataNossoNumero(Boleto.Boleto boleto) => _banco.FormataNossoNumero(boleto);
        /// <summary>
        /// The inner bank's version calls its own FormataNossoNumero, so a bank's override is kept,
        /// such as Bradesco's wallet/number-digit form.
        /// </summary>
        public void FormataNossoNumeroImpressao(Boleto.Boleto boleto) => _banco.FormataNossoNumeroImpressao(boleto);
        /// <summary>
        /// Banks that do not override this throw NotImplementedException, and the exception passes
        /// through unchanged.
        /// </summary>
        public string FormataCampoLivre(Boleto.Boleto boleto) => _banco.FormataCampoLivre(boleto);

        public override string ToString() => _banco.ToString();
    }
}
