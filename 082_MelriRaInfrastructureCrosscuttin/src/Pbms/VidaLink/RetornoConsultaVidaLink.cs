/*
 * Parses the VidaLink reply to an authorization query. The base class processes the lines first.
 * The first line is then cut at fixed positions into authorization, covenant and holder fields
 * plus the authorization type, and each later line becomes a ProdutoAutorizadoVidaLink.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Farmacia.Pbms;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.Farmacia.Pbms.VidaLink
{
    public class RetornoConsultaVidaLink : RetornoArquivoPbm, IRetornoConsulta
    {
        public override void ComLinhas(IEnumerable<string> retorno)
        {
            base.ComLinhas(retorno);
            // An empty reply makes First throw InvalidOperationException. Fields sit at fixed
            // offsets: the 12-character authorization starts at 48, the 14-character CNPJ at 60,
            // and later fields continue up to 152.
            var linhaPrimaria = retorno.First();
            NumeroAutorizacao = linhaPrimaria.Substring(48, 12);
            CnpjConvenio = linhaPrimaria.Substring(60, 14);
            PlanoConvenio = linhaPrimaria.Substring(74, 8);
            CodigoConveniado = linhaPrimaria.Substring(82, 30).LimparEspacos();
            NomeConveniado = linhaPrimaria.Substring(112, 40).LimparEspacos();
            // Everything from position 152 to the end is converted to a number and cast to
            // TipoAutorizacao. The cast also accepts numbers that have no named member.
            TipoAutorizacao = (TipoAutorizacao) linhaPrimaria.Substring(152).ToInt();


            // Products are read from the base Retorno property, not from the parameter. Index 0 is
            // the header line, so products start at index 1.
            var linhas = Retorno.ToArray();
            var produtosAutorizados = new List<ProdutoAutorizadoVidaLink>();
            for (var i = 1; i < linhas.Length; i++)
                produtosAutorizados.Add(new ProdutoAutorizadoVidaLink(linhas[i]));
            ProdutosAutorizados = produtosAutorizados;
        }

        public string NumeroAutorizacao { get; protected set; }
        public string CnpjConvenio { get; protected set; }
        public string PlanoConvenio { get; protected set; }
        public string CodigoConveniado { get; protected set; }
        public string NomeConveniado { get; protected set; }
        public TipoAutorizacao TipoAutorizacao { get; protected set; }

        public IEnumerable<ProdutoAutorizado> ProdutosAutorizados { get; protected set; } = Enumerable.Empty<ProdutoAutorizado>();

        public TipoPbm TipoPbm => TipoPbm.VidaLink;

        /// <summary>
        /// True only for the two closed authorization types.
        /// </summary>
        public bool NaoPermiteAdicionarProdutos =>
            TipoAutorizacao == TipoAutorizacao.AReceberConvenioFechado ||
            TipoAutorizacao == TipoAutorizacao.AReceberVidalinkFechado;

        public string Operadora => string.Empty;

        public string CnpjEstabelecimento => string.Empty;

        public string DadosComplementares => string.Empty;
    }
}
