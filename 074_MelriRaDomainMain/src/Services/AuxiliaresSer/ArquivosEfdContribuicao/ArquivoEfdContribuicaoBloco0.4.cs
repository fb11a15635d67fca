using System;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Enums.Bloco0;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.Bloco0;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas.CsTRCs;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Servicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;


namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosEfdContribuicao
{
    public partial class ArquivoEfdContribuicaoBloco0 : ServiceBase, IArquivoEfdContribuicaoBloco0
    {
        public virtual void BreencherRegistro0140(Movimentacao movimentacao,
            IRegistro0140 registro0140)
        {
            // For a NotaFiscal, register 0140 is filled from its NaturezaOperacao through
            // BreencherRegistro0140NaturezaOperacao.
            movimentacao.ToDo<NotaFiscal>(a => BreencherRegistro0140NaturezaOperacao(a.NaturezaOperacao, registro0140));

            if (movimentacao is MovimentacaoCtrc)
            {
                var movimentacaoCtrc = (MovimentacaoCtrc)movimentacao;

                // The reference is turned into a string with ToStringOrEmpty before the
                // comparison. When COD_EST is "5" and EmpresaReferencia is 5, the strings match
                // and the helper is skipped.
                if (registro0140.COD_EST != movimentacaoCtrc.EmpresaReferencia.ToStringOrEmpty())
                    BreencherRegistro0140MovimentacaoCtrc(movimentacaoCtrc, registro0140);
            }
        }

        public virtual void BreencherRegistro0150(string codigoParticipante, IRegistro0150 registro0150)
        {
            // Walks the current company's movements, loading each one's person history with a
            // separate GetById, and stops at the first whose CodigoParticipante equals
            // codigoParticipante.
            var movimentacao = _repository.Movimentacao.GetQuery(x => _repository.Movimentacao.GetFilter()
                    .Eq(f => f.EmpresaReferencia, ParametroBoUi.AcessoEmpresaReferenciaAtual.Referencia)).Cast<Movimentacao>()
                .FirstOrDefault(x => _repository.PessoaHistorico.GetById(x.PessoaHistorico).CodigoParticipante == codigoParticipante);

            // SUFRAMA is copied only from a JuridicaHistorico.
            _repository.PessoaHistorico.GetById(movimentacao.PessoaHistorico)
                .ToDo<JuridicaHistorico>(juridicaHistorico => registro0150.SUFRAMA = juridicaHistorico.Suframa);
        }

        public virtual void BreencherRegistro0200(string codigoItem, IRegistro0200 registro0200)
        {
            // Products of the current company are searched first, matching CodigoBarras against
            // codigoItem.
            ProdutoEmpresa produtoEmpresa =
                _repository.Produto.GetQuery(
                        x => _repository.Produto.GetFilter().Eq(f => f.EmpresaReferencia, ParametroBoUi.AcessoEmpresaReferenciaAtual.Referencia))
                    .FirstOrDefault(x => x.CodigoBarras == codigoItem);

            if (produtoEmpresa == null)
            {
                // If no product matches, services are searched with the same code. The result goes
                // into the same ProdutoEmpresa variable.
                produtoEmpresa =
                    _repository.Servico.GetQuery(
                            x => _repository.Servico.GetFilter().Eq(f => f.EmpresaReferencia, ParametroBoUi.AcessoEmpresaReferenciaAtual.Referencia))
                        .FirstOrDefault(x => x.CodigoBarras == codigoItem);
            }

            produtoEmpresa.ToDo<Produto>(x => registro0200.COD_BARRA = x.CodigoBarras);

            // COD_LST takes the activity code converted with ToInt.
            produtoEmpresa.ToDo<Servico>(x => registro0200.COD_LST = x.CodigoAtividade.Codigo.ToInt());


            // The tax lookup uses the item's TributacaoEstadualReferencia, read through ?. on
            // produtoEmpresa.
            var tributacao =
                _repository.TributacaoEstadual.GetQuery(
                        x => _repository.TributacaoEstadual.GetFilter().Eq(f => f.EmpresaReferencia, ParametroBoUi.AcessoEmpresaReferenciaAtual.Referencia))
                    .FirstOrDefault(x => x.Id == produtoEmpresa?.TributacaoEstadualReferencia);

            // ALIQ_ICMS_INTERNA stays 0 unless the internal-operations percentage supplies an
            // AliquotaIcms.
            var aliqIcms = 0m;

            tributacao.PercentualTributados.OperacoesInternas.ToDo<IPercentualTributado>(percentualTributado =>
                aliqIcms = percentualTributado.AliquotaIcms);

            registro0200.ALIQ_ICMS_INTERNA = aliqIcms;

            produtoEmpresa.ToDo<Produto>(produto =>
            {
                produto.ToDo<DerivadoPetroleo>(derivadoPetroleo =>
                {
                    // For a petroleum derivative, COD_NCM is set to empty and the ANP code is
                    // filled in.
                    registro0200.COD_NCM = string.Empty;
                    registro0200.CÓD_ANP_COMB = derivadoPetroleo?.CodigoDerivadoPetroleo.ToString();
                });
            });
        }

        private void BreencherRegistro0140MovimentacaoCtrc(
            MovimentacaoCtrc movimentacao,
            IRegistro0140 registro0140)
        {
            _repository.PessoaHistorico.GetById(movimentacao.PessoaHistorico).ToDo<JuridicaHistorico>(juridicaHistorico =>
            {
                registro0140.CNPJ = juridicaHistorico.CpfCnpj;
                // The IE value "ISENTO" is compared after ToUpper, so "isento" also becomes an
                // empty string, and any other value is copied as it is.
                registro0140.IE = juridicaHistorico.Ie.ToUpper() != "ISENTO" ? juridicaHistorico.Ie : string.Empty;
                registro0140.SUFRAMA = juridicaHistorico.Suframa;
                registro0140.IM = juridicaHistorico.RegistroMunicipal;
            });
        }
    }
}
