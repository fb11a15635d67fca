/*
 * Turns one source ProdutoEServico into a record with numeric references. SetarProdutoEServico
 * copies the plain fields and resolves subgroup, brand and unit texts to ids through the lists
 * passed in. It maps the Iat and Ippt letters to enums, fills medicine data only for items with a
 * health registration, and resolves the state tax code last. The caller owns the id counter,
 * passed by ref, so successive calls number the records 1, 2, 3 and so on.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using ProdutoEServicoEmpresa = TalriBex.Framework.Models.Enums.ProdutoEServicoEmpresa;

namespace TalriBex.ServiceDbf.Objects.ProdutosEServicos
{
    public class ProdutoEServicoCompleto
    {
        /// <summary>
        /// Meant to be called once per instance before any property is read. All values come from
        /// produtoEServico; the four collections only serve as lookup tables.
        /// </summary>
        public void SetarProdutoEServico(ref int id, IEnumerable<SubGrupoCompleto> subGrupos,
                                         IEnumerable<UnidadeDeMedida> unidadesDeMedida, IEnumerable<Marca> marcas,
                                         IEnumerable<KeyValuePair<string, int>> tributacoesEstaduais,
                                         ProdutoEServico produtoEServico)
        {
            // Increments the caller's counter first: with 0 on entry, this record gets Id 1 and
            // the caller sees 1. The counter has already advanced if a later step throws.
            id = id + 1;
            Id = id;
            Ativo = produtoEServico.Ativo;
            DataInclusao = produtoEServico.DataInclusao;
            CodigoInterno = produtoEServico.CodigoInterno;
            CodigoContabil = produtoEServico.CodigoContabil;
            CodigoDeBarra = produtoEServico.CodigoDeBarra;
            Descricao = produtoEServico.Descricao;
            Caracteristica = produtoEServico.Caracteristica;
            Vendavel = produtoEServico.Vendavel;
            Quantidade = produtoEServico.Quantidade;
            QuantidadeMinima = produtoEServico.QuantidadeMinima;
            QuantidadeMaxima = produtoEServico.QuantidadeMaxima;
            PrecoCusto = produtoEServico.PrecoCusto;
            PrecoVenda = produtoEServico.PrecoVenda;
            // Case-insensitive match on description under the current culture. When descriptions
            // repeat the first match wins, and no match gives 0. Example: SubGrupo "bebidas" finds
            // a SubGrupoCompleto "Bebidas" with Id 3, so IdSubGrupo becomes 3.
            IdSubGrupo = subGrupos.FirstOrDefault(s => string.Equals(s.Descricao, produtoEServico.SubGrupo, StringComparison.CurrentCultureIgnoreCase))?.Id ?? 0;
            IdMarca = marcas.FirstOrDefault(s => string.Equals(s.Descricao, produtoEServico.Marca, StringComparison.CurrentCultureIgnoreCase))?.Id ?? 0;
            SetarIat(produtoEServico.Iat);
            SetarIppt(produtoEServico.Ippt);
            Localizacao = produtoEServico.Localizacao;
            // Units are matched by Sigla, not by Descricao.
            IdUnidadeDeMedida = unidadesDeMedida.FirstOrDefault(u => string.Equals(u.Sigla, produtoEServico.UnidadeDeMedida, StringComparison.CurrentCultureIgnoreCase))?.Id ?? 0;
            PesoLiquido = produtoEServico.PesoLiquido;
            PesoBruto = produtoEServico.PesoBruto;
            Pesavel = produtoEServico.Pesavel;
            Fci = produtoEServico.Fci;
            Ncm = produtoEServico.Ncm;
            Cest = produtoEServico.Cest;
            Observacao = produtoEServico.Observacao;
            // Runs before the tax check, so the early return below cannot skip the medicine data.
            SetarMedicamento(produtoEServico);
            // An empty tax code returns here and leaves IdTributacaoEstadual at 0.
            if (produtoEServico.TributacaoEstadual.IsNullOrEmpty())
            {
                return;
            }

            // Each key is a comma-separated list of codes. Both sides are upper-cased and the key
            // is split without trimming, so a code matches only when written exactly between
            // commas. Example: key "T1,T2" with value 5 and code "t2" give 5; when no key matches,
            // the default pair gives 0.
            IdTributacaoEstadual = tributacoesEstaduais.FirstOrDefault(t => t.Key.ToUpper().Split(',').Contains(produtoEServico.TributacaoEstadual.ToUpper())).Value;
        }

        private void SetarIat(string iat)
        {
            // Null or any text not starting with A after upper-casing gives Truncamento; "arred"
            // gives Arredondamento.
            Iat = iat?.ToUpper().StartsWith("A") == true
                ? ProdutoEServicoEmpresa.IndicadorArredondamentoTruncamento.Arredondamento
                : ProdutoEServicoEmpresa.IndicadorArredondamentoTruncamento.Truncamento;
        }

        private void SetarIppt(string ippt)
        {
            // Same rule with P: "proprio" gives Proprio, while null or anything else gives
            // Terceiro.
            Ippt = ippt?.ToUpper().StartsWith("P") == true
                   ? ProdutoEServicoEmpresa.IndicadorProducaoPropriaTerceiro.Proprio
                   : ProdutoEServicoEmpresa.IndicadorProducaoPropriaTerceiro.Terceiro;
        }

        private void SetarMedicamento(ProdutoEServico produtoEServico)
        {
            // Without a registration, every medicine property keeps its default: null for texts
            // and false for UsaLote.
            if (produtoEServico.RegistroMinisterioDaSaude.IsNullOrEmpty())
            {
                return;
            }

            // These four turn free text into enum description texts; the remaining medicine fields
            // are copied as they are.
            SetarTipoMedicamento(produtoEServico.TipoMedicamento);
            SetarClasseTerapeutica(produtoEServico.ClasseTerapeutica);
            SetarUnidadeMedidaMedicamento(produtoEServico.UnidadeDoMedicamento);
            SetarUsoProlongado(produtoEServico.UsoProlongado);
            RegistroMinisterioDaSaude = produtoEServico.RegistroMinisterioDaSaude;
            CodigoAbcFarma = produtoEServico.CodigoAbcFarma;
            Formula = produtoEServico.Formula;
            Laboratorio = produtoEServico.Laboratorio;
            PrincipioAtivo = produtoEServico.PrincipioAtivo;
            CodigoDcbAnvisa = produtoEServico.CodigoDcbAnvisa;
            UsaLote = produtoEServico.UsaLote;
        }

        private void SetarUsoProlongado(string usoProlongado)
        {
            // The enum descriptions and the input both go through the same RemoverAcentos,
            // RemoverEspacosEmBranco and ToUpper chain. The value stored is the matching
            // description as returned for the enum, not the input text, and no match stores null.
            // The three methods below follow the same pattern with other enums.
            var tipoMedicamento = HelperExtensions
                .GetAllDescriptionsFromEnum<ProdutoEServicoEmpresa.UsoProlongado>()
                .FirstOrDefault(t => t.RemoverAcentos().RemoverEspacosEmBranco().ToUpper() == usoProlongado.RemoverAcentos().RemoverEspacosEmBranco().ToUpper());

            UsoProlongado = tipoMedicamento;
        }

        private void SetarTipoMedicamento(string tipoMedicamento)
        {
            var tipoMedicamentoEnum = HelperExtensions
                .GetAllDescriptionsFromEnum<ProdutoEServicoEmpresa.TipoMedicamento>()
                .FirstOrDefault(t => t.RemoverAcentos().RemoverEspacosEmBranco().ToUpper() == tipoMedicamento.RemoverAcentos().RemoverEspacosEmBranco().ToUpper());

            TipoMedicamento = tipoMedicamentoEnum;
        }

        private void SetarClasseTerapeutica(string classeTerapeutica)
        {
            var classeTerapeuticaEnum = HelperExtensions
                .GetAllDescriptionsFromEnum<ProdutoEServicoEmpresa.ClasseTerapeutica>()
                .FirstOrDefault(t => t.RemoverAcentos().RemoverEspacosEmBranco().ToUpper() == classeTerapeutica.RemoverAcentos().RemoverEspacosEmBranco().ToUpper());

            ClasseTerapeutica = classeTerapeuticaEnum;
        }

        private void SetarUnidadeMedidaMedicamento(string unidadeMedidaMedicamento)
        {
            var unidadeMedidaMedicamentosEnum = HelperExtensions
               .GetAllDescriptionsFromEnum<ProdutoEServicoEmpresa.UnidadeMedidaMedicamento>()
               .FirstOrDefault(t => t.RemoverAcentos().RemoverEspacosEmBranco().ToUpper() == unidadeMedidaMedicamento.RemoverAcentos().RemoverEspacosEmBranco().ToUpper());

            UnidadeDoMedicamento = unidadeMedidaMedicamentosEnum;
        }

        /// <summary>
        /// Assigned only from the shared counter in SetarProdutoEServico.
        /// </summary>
        public int Id { get; private set; }
        public bool Ativo { get; set; }
        public DateTime DataInclusao { get; private set; }
        public string CodigoInterno { get; private set; }
        public string CodigoContabil { get; private set; }
        public string CodigoDeBarra { get; private set; }
        public string Descricao { get; private set; }
        public string Caracteristica { get; private set; }
        public bool Vendavel { get; private set; }
        public decimal Quantidade { get; private set; }
        public decimal QuantidadeMinima { get; private set; }
        public decimal QuantidadeMaxima { get; private set; }
        public decimal PrecoCusto { get; private set; }
        public decimal PrecoVenda { get; private set; }
        /// <summary>
        /// An id of 0 in these properties means the text matched no entry in its lookup list.
        /// </summary>
        public int IdSubGrupo { get; private set; }
        public int IdMarca { get; private set; }
        public ProdutoEServicoEmpresa.IndicadorArredondamentoTruncamento Iat { get; private set; }
        public ProdutoEServicoEmpresa.IndicadorProducaoPropriaTerceiro Ippt { get; private set; }
        public string Localizacao { get; private set; }
        public int IdUnidadeDeMedida { get; private set; }
        public decimal PesoLiquido { get; private set; }
        public decimal PesoBruto { get; private set; }
        public bool Pesavel { get; private set; }
        public string Fci { get; private set; }
        public string Ncm { get; private set; }
        public string Cest { get; private set; }
        public string Observacao { get; private set; }
        public int IdTributacaoEstadual { get; private set; }
        /// <summary>
        /// The medicine properties are set only by SetarMedicamento and stay at their defaults
        /// otherwise.
        /// </summary>
        public string TipoMedicamento { get; set; }
        public string ClasseTerapeutica { get; set; }
        public string UnidadeDoMedicamento { get; set; }
        public string UsoProlongado { get; set; }
        public string RegistroMinisterioDaSaude { get; set; }
        public string CodigoAbcFarma { get; set; }
        public string Formula { get; set; }
        public string Laboratorio { get; set; }
        public string PrincipioAtivo { get; set; }
        public string CodigoDcbAnvisa { get; set; }
        public bool UsaLote { get; set; }
    }
}
