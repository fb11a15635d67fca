/*
 * Holds the data of a card payment taken on a POS terminal and turns it into an
 * InformacaoTransacaoPos. A caller starts with the static Criar(), sets values through the Com
 * methods, then calls Criar with a person repository. Each Com method writes the value onto the
 * current instance and returns a fresh copy made by Build, so both objects hold the change. The
 * final Criar finds the active card administrator that matches the stored reference or network and
 * passes it, with all fields, to the factory.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PedidosMobile
{
    public class PedidoTransacaoCartaoPos
    {
        public virtual bool Debito { get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        public virtual decimal Valor { get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        public virtual string CodigoAutorizacaoTransacao { get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        public virtual string Rede { get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        public virtual Taxa Taxa { get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        public virtual string AdministradoraCartaoReferencia { get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private PedidoTransacaoCartaoPos()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private PedidoTransacaoCartaoPos(decimal valor,
                                         bool debito,
                                         string codigoautorizacaotransacao,
                                         string rede,
                                         Taxa taxa,
                                         string administradoraCartaoReferencia)
        {
            Valor = valor;
            Debito = debito;
            CodigoAutorizacaoTransacao = codigoautorizacaotransacao;
            Rede = rede;
            Taxa = taxa;
            AdministradoraCartaoReferencia = administradoraCartaoReferencia;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual PedidoTransacaoCartaoPos Build()
        {
            return new PedidoTransacaoCartaoPos(Valor,
                                                Debito,
                                                CodigoAutorizacaoTransacao,
                                                Rede,
                                                Taxa,
                                                AdministradoraCartaoReferencia);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static PedidoTransacaoCartaoPos Criar()
        {
            return new PedidoTransacaoCartaoPos();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual PedidoTransacaoCartaoPos ComValor(decimal valor)
        {
            Valor = valor;
            return Build();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual PedidoTransacaoCartaoPos ComDebito(bool debito)
        {
            Debito = debito;
            return Build();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual PedidoTransacaoCartaoPos ComCodigoAutorizacaoTransacao(string codigoautorizacaotransacao)
        {
            CodigoAutorizacaoTransacao = codigoautorizacaotransacao;
            return Build();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual PedidoTransacaoCartaoPos ComTaxa(Taxa taxa)
        {
            Taxa = taxa;
            return Build();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual PedidoTransacaoCartaoPos ComRede(string rede)
        {
            Rede = rede;
            return Build();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual PedidoTransacaoCartaoPos ComAdministradoraCartaoReferencia(string administradoraCartaoReferencia)
        {
            AdministradoraCartaoReferencia = administradoraCartaoReferencia;
            return Build();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual InformacaoTransacaoPos Criar(IPessoaRepositoryRead pessoaRepositoryRead)
        {
            var administradoraCartao = CarregarAdministradoraCartao(pessoaRepositoryRead);

            return InformacaoTransacaoPosFactory.Init().SetarPessoa(administradoraCartao.ObterPessoaHistorico())
                                                .SetarDescricao(Rede)
                                                .SetarIsDebito(Debito)
                                                .SetarValor(Valor)
                                                .SetarCodigoAutorizacao(CodigoAutorizacaoTransacao)
                                                .SetarCodigoPagamentoNsu(null)
                                                .SetarTaxa(Taxa)
                                                .SetarAdministradoraCartao(administradoraCartao)
                                                .Criar();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private Pessoa CarregarAdministradoraCartao(IPessoaRepositoryRead pessoaRepositoryRead)
        {
            IEnumerable<Pessoa> administradoraCartao = pessoaRepositoryRead.Find(PessoaSpecifications.AdministradoraCartao(EntitySpecification<Pessoa>.Ativo()));

            Pessoa administradora = null;
            // With more than one candidate, the stored reference is tried first: its parsed id
            // must equal a candidate's Id.
            if (administradoraCartao.Count() > 1)
            {
                administradora = administradoraCartao.FirstOrDefault(x => x.Id.Equals(HelperObjectId.TryParseReferencia(AdministradoraCartaoReferencia)));
                if (HelperObject.IsNull(administradora))
                {
                    // Network fallback: each candidate is cast to Juridica and its
                    // AdministradoraCartao to AdministradoraCartao, and the upper-cased Rede is
                    // searched in Redes; a candidate of another type makes a cast throw, and Rede
                    // must not be null here.
                    administradora = administradoraCartao.FirstOrDefault(a => ((AdministradoraCartao)((Juridica)a).AdministradoraCartao).Redes.Contains(Rede.ToUpper()));
                }
            }
            if (HelperObject.IsNull(administradora))
            {
                // Reached when there is at most one candidate or neither match succeeded; the last
                // candidate is taken, so a single active administrator is used whatever the
                // reference or network, and null is returned when there are none.
                administradora = administradoraCartao.LastOrDefault();
            }
            return administradora;
        }
    }
}
