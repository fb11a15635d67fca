/*
 * Collects the general fields of a product or service under conversion, each through its own Setar
 * method that stores, defaults or looks up the value. Id-based setters turn integer ids into
 * ObjectId references or objects through the InformacaoPropriedade caches and ignore a zero id.
 * Object-valued fields start as Null variants, so readers see placeholders until a setter replaces
 * them. ValidarProdutoServicoConversao reads the unit of measure before delegating to
 * ProdutoConversao, so called before SetarUnidadeDeMedida it sees only the Null unit.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TalriBex.Framework.Models.Cadastros.CamposPersonalizados;
using TalriBex.Framework.Models.Cadastros.ProdutosEServicosEmpresa.Objects;
using TalriBex.Framework.Models.Enums.ProdutoEServicoEmpresa;
using TalriBex.Framework.Models.Util.ProdutosServicos;
using TalriBex.Framework.Services.Dados;
using static TalriBex.Framework.Helpers.HelperExtensions;

namespace TalriBex.Framework.Models.Cadastros.ProdutosEServicosEmpresa
{
    public class ProdutoServicoConversao
    {
        /// <summary>
        /// Only ProdutoConversao receives the classification. The type flags are kept here for the
        /// unit check in validation. The custom-field list starts empty, so
        /// AdicionarCampoPersonalizado can append straight away.
        /// </summary>
        public ProdutoServicoConversao(TipoProdutoEServico tipoProdutoEServico, ClassificacaoProduto tipoProdutoConversao)
        {
            ProdutoConversao = new ProdutoConversao(tipoProdutoConversao);
            ServicoConversao = new ServicoConversao();
            TipoProdutoEServico = tipoProdutoEServico;
            CamposPersonalizados = new List<CampoPersonalizadoConversao>();
        }

        public int Id { get; private set; }
        public DateTime DataInclusao { get; private set; }
        public bool Ativo { get; private set; }
        public string Descricao { get; private set; }
        public string Caracteristica { get; private set; }
        public string CodigoInterno { get; private set; }
        /// <summary>
        /// Starts as the Null variant with code 0, and only SetarGeneroItem with a positive code
        /// replaces it.
        /// </summary>
        public GeneroItem GeneroItem { get; private set; } = new GeneroItemNull();
        public string Observacao { get; private set; }
        public string CodigoContabil { get; private set; }
        public TipoItem TipoItem { get; private set; }
        public bool Vendavel { get; private set; }
        public string SubGrupoReferencia { get; private set; }

        public IndicadorArredondamentoTruncamento IndicadorArredondamentoTruncamento { get; private set; }
        public IndicadorProducaoPropriaTerceiro IndicadorProducaoPropriaTerceiro { get; private set; }
        /// <summary>
        /// Starts as the Null unit. SetarUnidadeDeMedida replaces it, and validation may reset it
        /// to the Null unit.
        /// </summary>
        public UnidadeDeMedida UnidadeMedida { get; private set; } = new UnidadeDeMedidaNull();
        public ProdutoConversao ProdutoConversao { get; }
        public ServicoConversao ServicoConversao { get; }
        public IList<CampoPersonalizadoConversao> CamposPersonalizados { get; }
        public TipoProdutoEServico TipoProdutoEServico { get; }

        public void SetarId(int id)
        {
            Id = id;
        }

        public void SetarDataInclusao(DateTime dataInclusao)
        {
            // DateTime.MinValue, the default for an unset DateTime, is the only value not greater
            // than MinValue, so only that input is swapped for the current local time.
            DataInclusao = dataInclusao > DateTime.MinValue ? dataInclusao : DateTime.Now;
        }

        public void SetarAtivo(bool ativo)
        {
            Ativo = ativo;
        }

        public void SetarDescricao(string descricao)
        {
            Descricao = descricao;
        }

        public void SetarCaracteristica(string caracteristica)
        {
            Caracteristica = caracteristica;
        }

        public void SetarCodigoInterno(string codigoInterno)
        {
            CodigoInterno = codigoInterno;
        }

        public void SetarGeneroItem(int? codigoGeneroItem)
        {
            // A lifted > comparison with null is false, so null, zero and negative codes all keep
            // the current GeneroItem.
            if (codigoGeneroItem > 0)
                GeneroItem = new GeneroItem(codigoGeneroItem);
        }

        public void SetarObservacao(string observacao)
        {
            Observacao = ToStringEmpty(observacao).RemoverCaracteresInvalidos();
        }

        public void SetarIndicadorArredondamentoTruncamento(string indicador)
        {
            // The parsed value goes through ToDefaultEnum with Truncamento as its fallback.
            // SetarIndicadorProducaoPropriaTerceiro follows the same two steps with Terceiro.
            var indicadorArredondamentoTruncamento = StringToEnum<IndicadorArredondamentoTruncamento>(indicador);
            IndicadorArredondamentoTruncamento = indicadorArredondamentoTruncamento.ToDefaultEnum(IndicadorArredondamentoTruncamento.Truncamento);

        }

        public void SetarIndicadorProducaoPropriaTerceiro(string indicador)
        {
            var indicadorProducaoPropriaTerceiro = StringToEnum<IndicadorProducaoPropriaTerceiro>(indicador);
            IndicadorProducaoPropriaTerceiro = indicadorProducaoPropriaTerceiro.ToDefaultEnum(IndicadorProducaoPropriaTerceiro.Terceiro);
        }

        public void SetaCodigoContabil(string codigoContabil)
        {
            CodigoContabil = codigoContabil;
        }

        public void SetarTipoItem(int tipoItem)
        {
            // An int-to-enum cast does no range check, so a number with no matching TipoItem
            // member is stored as it is.
            TipoItem = (TipoItem)tipoItem;
        }

        public void SetarVendavel(bool vendavel)
        {
            Vendavel = vendavel;
        }

        public void SetarSubGrupo(int idSubGrupo)
        {
            // Ids of zero or less leave SubGrupoReferencia unchanged. A positive id with no cached
            // entry sets it to null through ?., and SingleOrDefault throws on duplicates.
            if (idSubGrupo > 0)
                SubGrupoReferencia = InformacaoPropriedade.SubGrupos[idSubGrupo].SingleOrDefault()?.ObjectId;
        }

        public void SetarUnidadeDeMedida(int idUnidadeMedida)
        {
            if (idUnidadeMedida == 0)
                return;

            // FirstOrDefault takes the first of several entries sharing the id. An id with no
            // entry returns early and keeps the current unit.
            var unidadeMedida = InformacaoPropriedade.UnidadesMedidas[idUnidadeMedida].FirstOrDefault();

            if (unidadeMedida == null)
                return;

            UnidadeMedida = new UnidadeDeMedida(unidadeMedida);
        }

        public void AdicionarCampoPersonalizado(string valor, int idCampoPersonalizado, bool exibirImpressao)
        {
            // Both operands of the non-short-circuit | are evaluated. A zero id or a null value
            // skips the field, while an empty string is still added.
            if (idCampoPersonalizado == 0 | valor == null)
                return;

            var campoPersonalizado = new CampoPersonalizadoConversao();

            campoPersonalizado.SetarCampoPersonalizado(idCampoPersonalizado, valor, exibirImpressao);

            CamposPersonalizados.Add(campoPersonalizado);
        }

        public void ValidarProdutoServicoConversao()
        {
            // For products only, a unit whose sigla contains an uppercase "H" goes back to the
            // Null unit, since string.Contains is case-sensitive. The ?. together with == true
            // counts a null sigla as no match.
            if (TipoProdutoEServico.Produto)
            {
                if (UnidadeMedida.Sigla?.Contains("H") == true)
                    UnidadeMedida = new UnidadeDeMedidaNull();
            }            

            // This sits outside the Produto check, so ProdutoConversao's validation also runs for
            // services.
            ProdutoConversao.ValidarProdutoConversao();
        }
    }
}
