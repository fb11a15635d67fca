/*
 * Holds a PIS/COFINS conversion record: an id, an active flag, a description, and four independent
 * settings for PIS and COFINS on entry and exit. Entry setters build PisCofinsEntrada, and exit
 * setters build PisCofinsSaida, which also takes codigoNaturezaReceita. Each call replaces the
 * whole object for its slot. The four slots do not depend on each other, so they can be set in any
 * order or left unset.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Cadastros.TributacoesFederais.Objects;
using TalriBex.Framework.Models.Enums.TributacoesFederais;

namespace TalriBex.Framework.Models.Cadastros.TributacoesFederais
{
    public class TributacaoPisCofinsConversao
    {
        public int Id { get; private set; }

        public bool Ativo { get; private set; }

        public string Descricao { get; private set; }

        /// <summary>
        /// All four slots start as PisCofinsNull, so an unset slot is never null.
        /// </summary>
        public PisCofins PisEntrada { get; private set; } = new PisCofinsNull();

        public PisCofins PisSaida { get; private set; } = new PisCofinsNull();

        public PisCofins CofinsEntrada { get; private set; } = new PisCofinsNull();

        public PisCofins CofinsSaida { get; private set; } = new PisCofinsNull();

        public void SetarTributacaoPisCofins(int id, bool ativo, string descricao)
        {
            SetarId(id);
            SetarAtivo(ativo);
            SetarDescricao(descricao);
        }

        private void SetarId(int id) => Id = id;

        private void SetarAtivo(bool ativo) => Ativo = ativo;

        /// <summary>
        /// Unlike the IPI and federal conversion classes, this stores descricao as given, without
        /// ToStringEmpty. A null description therefore stays null.
        /// </summary>
        private void SetarDescricao(string descricao) => Descricao = descricao;

        /// <summary>
        /// The type is always Entrada, and there is no natureza receita parameter. A null codigoCst
        /// is passed through.
        /// </summary>
        public void SetarTributacaoPisEntrada(int? codigoCst,
            decimal percentualBaseCalculo, decimal percentual,
            decimal valorUnidade, decimal percentualBaseCalculoSubstituicaoTributaria, decimal percentualSubstituicaoTributaria)
            => PisEntrada = new PisCofinsEntrada(TipoCstPisCofins.Entrada, codigoCst,
                percentualBaseCalculo, percentual,
                valorUnidade, percentualBaseCalculoSubstituicaoTributaria, percentualSubstituicaoTributaria);

        /// <summary>
        /// The exit form adds codigoNaturezaReceita as the last constructor argument. The type is
        /// always Saida.
        /// </summary>
        public void SetarTributacaoPisSaida(int? codigoCst,
            decimal percentualBaseCalculo, decimal percentual,
            decimal valorUnidade, decimal percentualBaseCalculoSubstituicaoTributaria, decimal percentualSubstituicaoTributaria, int codigoNaturezaReceita)
            => PisSaida = new PisCofinsSaida(TipoCstPisCofins.Saida, codigoCst,
                percentualBaseCalculo, percentual, valorUnidade, percentualBaseCalculoSubstituicaoTributaria,
                percentualSubstituicaoTributaria, codigoNaturezaReceita);

        /// <summary>
        /// Its parameters match SetarTributacaoPisEntrada, and only the property it writes differs.
        /// Swapping the PIS and COFINS setters would store the values in the wrong slots without
        /// any error.
        /// </summary>
        public void SetarTributacaoCofinsEntrada(int? codigoCst,
            decimal percentualBaseCalculo, decimal percentual,
            decimal valorUnidade, decimal percentualBaseCalculoSubstituicaoTributaria, decimal percentualSubstituicaoTributaria)
            => CofinsEntrada = new PisCofinsEntrada(TipoCstPisCofins.Entrada, codigoCst,
                percentualBaseCalculo, percentual,
                valorUnidade, percentualBaseCalculoSubstituicaoTributaria, percentualSubstituicaoTributaria);

        /// <summary>
        /// Mirrors SetarTributacaoPisSaida, but writes to CofinsSaida.
        /// </summary>
        public void SetarTributacaoCofinsSaida(int? codigoCst,
            decimal percentualBaseCalculo, decimal percentual,
            decimal valorUnidade, decimal percentualBaseCalculoSubstituicaoTributaria, decimal percentualSubstituicaoTributaria, int codigoNaturezaReceita)
            => CofinsSaida = new PisCofinsSaida(TipoCstPisCofins.Saida, codigoCst,
                percentualBaseCalculo, percentual, valorUnidade, percentualBaseCalculoSubstituicaoTributaria,
                percentualSubstituicaoTributaria, codigoNaturezaReceita);
    }
}
