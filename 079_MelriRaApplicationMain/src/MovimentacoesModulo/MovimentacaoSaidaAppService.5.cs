/*
 * Builds the full sale-side movement DTO that a client edits. It starts from the incoming DTO or,
 * when one exists, the stored movement, then fills defaults from the user's configuration and
 * company data, and refreshes the linked person. `PreencherDto` sets the responsible seller, base
 * fields, price table, indicators, the NFe XML access list, company, consumer client, carrier and
 * NFSe parameters, and for sales checks item stock. `VerificarUsuarioVendedor` must run before an
 * Id is generated for new DAVs, because it only acts on DTOs without an Id.
 */
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Contracts.MovimentacoesModulo;
using MelriRa.Application.Core.Projections.AuxiliaresProjection;
using MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas;
using MelriRa.Application.Core.Projections.CadastrosProjection.TabelasPreco;
using MelriRa.Application.Core.Projections.MovimentacoesProjection;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.TabelasPreco;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Core;
using MelriRa.Domain.Core.Validations;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TabelasPreco;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Usuarios;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.IndicadoresPresencaConsumidor;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.OrientacoesDanfe;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using System.Linq;
using System.Threading.Tasks;


namespace MelriRa.Application.Main.MovimentacoesModulo
{
    public partial class MovimentacaoSaidaAppService : IMovimentacaoSaidaAppService
    {
        public async Task<MovimentacaoBaseDto> PreencherDto(IUsuarioIdentity usuarioIdentity, MovimentacaoBaseDto movimentacaoBaseDto)
        {
            // A null-object DTO is returned untouched, so none of the loading or defaulting below
            // runs for it.
            if (movimentacaoBaseDto.Is<MovimentacaoDtoNull>())
            {
                return movimentacaoBaseDto;
            }

            // Working copy of the caller's base fields; it is replaced entirely by a projection of
            // the stored movement when one is found below.
            var movimentacaoDto = new MovimentacaoDto
            {
                Id = movimentacaoBaseDto.Id,
                DataInclusao = movimentacaoBaseDto.DataInclusao,
                Versao = movimentacaoBaseDto.Versao,
                Ativo = movimentacaoBaseDto.Ativo,
                Numero = movimentacaoBaseDto.Numero,
                DataHoraEmissao = movimentacaoBaseDto.DataHoraEmissao,
                Historicos = movimentacaoBaseDto.Historicos,
                Pessoa = movimentacaoBaseDto.Pessoa,
                Total = movimentacaoBaseDto.Total,
                Situacao = movimentacaoBaseDto.Situacao,
                OpcoesSituacao = movimentacaoBaseDto.OpcoesSituacao,
                Tipo = movimentacaoBaseDto.Tipo,
                ChaveAcesso = movimentacaoBaseDto.ChaveAcesso,
                DataHoraEntradaSaida = movimentacaoBaseDto.DataHoraEntradaSaida,
                Md5 = movimentacaoBaseDto.Md5,
                DataImpressoEcf = movimentacaoBaseDto.DataImpressoEcf,
                ImpressoEcf = movimentacaoBaseDto.ImpressoEcf,
                CalculadoPeloSistema = movimentacaoBaseDto.CalculadoPeloSistema,
                FinalidadeEmissaoNfe = movimentacaoBaseDto.FinalidadeEmissaoNfe
            };

            Movimentacao movimentacaoDaBase = null;

            // Only non-transient DTOs are looked up; if the Id is not found, `movimentacaoDaBase`
            // stays null and the copied fields are kept.
            if (!movimentacaoBaseDto.IsTransient())
            {
                movimentacaoDaBase = _movimentacaoRepositoryRead.GetOneBy(x => x.Id, ObjectId.Parse(movimentacaoBaseDto.Id));
                if (movimentacaoDaBase.IsNotNull())
                {
                    movimentacaoDto = movimentacaoDaBase.ProjectedAsDto();
                }
            }

            var configuracao = _configuracaoRepositoryRead.Get(usuarioIdentity);

            // Must run before the DAV Id is assigned further down, since the seller default only
            // applies while the DTO still has an empty Id.
            VerificarUsuarioVendedor(usuarioIdentity, movimentacaoDto);

            PreencherCamposBaseDto(configuracao, movimentacaoDto, movimentacaoDaBase);

            // The configured default price table is applied only to movements not found in the
            // database that have no table yet, and only when the configured selection is valid.
            if (movimentacaoDaBase.IsNull() && movimentacaoDto.TabelaPreco.Is<TabelaPrecoDtoNull>() && ((Selecao)configuracao.Saida.TabelaPrecoPadrao).IsValid)
            {
                var tabelaPreco = _tabelaPrecoRepositoryRead.GetById(((Selecao)configuracao.Saida.TabelaPrecoPadrao).ReferenciaObjectId);
                // An inactive default table is not attached; the DTO gets the null-object table
                // instead.
                movimentacaoDto.TabelaPreco = tabelaPreco.Ativo ? tabelaPreco.ProjectedAsDto() : new TabelaPrecoDtoNull();
            }

            var pessoaJuridicaDaUnidadeAtual = _pessoaRepositoryRead.GetById(ObjectId.Parse(usuarioIdentity.IdEmpresa)) as Juridica;

            if (movimentacaoDto.IsTransient())
            {
                // New movements start with the consumer-final operation indicator; stored ones
                // keep theirs.
                movimentacaoDto.IndicadorOperacao =
                    CodigoDescricaoProjection.ProjectedAsDto(IndicadoresOperacaoConsumidorFinal.IndicadoresOperacaoConsumidorFinal.ObterConsumidorFinal());
            }

            // The DANFE orientation is always overwritten from configuration, including for stored
            // movements, by matching the configured combo value against the known codes.
            movimentacaoDto.OrientacaoDanfe = CodigoDescricaoProjection.ProjectedAsDto(
                OrientacoesDanfe.Dados.FirstOrDefault(o => o.Codigo.Equals(((ComboBox)configuracao.Saida.OrientacaoDanfe).Valor)));

            if (movimentacaoDto.Tipo == TipoMovimentacao.NFe)
            {
                // For NFe, the XML access list is gathered from active accountant registrations.
                var contabilistas = _pessoaRepositoryRead.Find(PessoaSpecifications.AtivoPorTipoCadastro(true,
                        TipoPessoaCadastro.Contabilista))
                    .ToListEmptyWhenNull();

                var listaCpfCnpj = new System.Collections.Generic.List<string>();
                if (contabilistas.Any())
                {
                    // Each accountant contributes its accounting-office CNPJ, read through its
                    // `Fisica` view, and its own CPF/CNPJ; null entries are dropped.
                    listaCpfCnpj.AddRange(contabilistas.Select(a => a.To<Fisica>().Contabilista?.CnpjContabilidade).Where(a => a.IsNotNull()));
                    listaCpfCnpj.AddRange(contabilistas.Select(a => a.CpfCnpj).Where(a => a.IsNotNull()));
                }

                // The configured list of authorised people is always appended, even when no
                // accountants exist; `Distinct` then removes repeats, so a CNPJ present in both
                // sources appears once.
                listaCpfCnpj.AddRange(((Lista)configuracao.Saida.ListaPessoasAutorizadasAcessarXml).Valor.Cast<string>());
                movimentacaoDto.ListaCpfCnpjAutorizacaoObterXmlNfe = new System.Collections.Generic.List<string>(listaCpfCnpj).Distinct();

            }

            var pessoaDtoDaPessoaJuridicaDaUnidadeAtual = pessoaJuridicaDaUnidadeAtual.ProjectedAsDto();

            // A code of 0 means no presence indicator was chosen. It is then defaulted from the
            // company's emitter: an e-commerce emitter gets code 2, otherwise code 1.
            if (movimentacaoDto.IndicadorPresencaComprador.Codigo == 0)
            {
                movimentacaoDto.IndicadorPresencaComprador = pessoaDtoDaPessoaJuridicaDaUnidadeAtual.Juridica.Emitente.IsEcommerce
                    ? CodigoDescricaoProjection.ProjectedAsDto(IndicadoresPresencaComprador.Dados.FirstOrDefault(i => i.Codigo == 2))
                    : pessoaDtoDaPessoaJuridicaDaUnidadeAtual.Juridica.Emitente.IsEcommerce
                        ? CodigoDescricaoProjection.ProjectedAsDto(IndicadoresPresencaComprador.Dados.FirstOrDefault(i => i.Codigo == 9))
                        : CodigoDescricaoProjection.ProjectedAsDto(IndicadoresPresencaComprador.Dados.FirstOrDefault(i => i.Codigo == 1));
            }

            // The current unit's legal person is always set as the movement's company.
            movimentacaoDto.Empresa = pessoaDtoDaPessoaJuridicaDaUnidadeAtual;

            bool adicionarClienteConsumidor = false;
            // The decision reads the type from the incoming DTO. Venda and OrdemServico follow
            // their configuration flags, PedidoVenda always adds the consumer client, and every
            // other type leaves the flag false.
            switch (movimentacaoBaseDto.Tipo)
            {
                case TipoMovimentacao.Venda:
                    adicionarClienteConsumidor = ((Boleano)configuracao.Saida.IniciarDavComClienteConsumidor).Valor;
                    break;

                case TipoMovimentacao.OrdemServico:
                    adicionarClienteConsumidor = ((Boleano)configuracao.Saida.IniciarDavOsComClienteConsumidor).Valor;
                    break;

                case TipoMovimentacao.PedidoVenda:
                    adicionarClienteConsumidor = true;
                    break;
            }

            AdicionarClienteConsumidor(movimentacaoDto, pessoaJuridicaDaUnidadeAtual, adicionarClienteConsumidor);

            // The person as sent is kept so that, after the refresh from the person service,
            // fields entered on the movement can be carried over by
            // `ManterDadosDaPessoaInformadosNaMovimentacao`.
            var pessoaDto = movimentacaoDto.Pessoa;

            if (!pessoaDto.Is<PessoaDtoNull>())
            {
                var pessoaDtoAtualizada = await _pessoaAppService.AtualizarDto(usuarioIdentity, pessoaDto);
                movimentacaoDto.Pessoa = pessoaDtoAtualizada;
                ManterDadosDaPessoaInformadosNaMovimentacao(pessoaDto, pessoaDtoAtualizada, movimentacaoDto);
            }

            // New DAVs get a generated ObjectId here, so later steps and the client see a stable
            // Id before saving.
            if (movimentacaoDto.Dav && movimentacaoDto.IsTransient())
            {
                movimentacaoDto.Id = ObjectId.GenerateNewId().ToString();
            }

            // The default carrier is filled only when no carrier is set and the freight modality
            // code is not 9; if the configured carrier is not found, the field stays as the null
            // object.
            if (movimentacaoDto.Transportadora.Is<PessoaDtoNull>() && movimentacaoDto.ModalidadeFrete.Codigo != 9)
            {
                var transportadora = _pessoaRepositoryRead.GetById(((Selecao)configuracao.Saida.TransportadoraPadrao).ReferenciaObjectId);
                if (transportadora.IsNotNull())
                {
                    movimentacaoDto.Transportadora = transportadora.ProjectedAsDto();
                }
            }

            // NFSe standard and multiple-service permission come from server configuration, only
            // when NFSe transmission is enabled and NFSe parameters exist.
            if (movimentacaoDto.Tipo == TipoMovimentacao.NFSe && ((Boleano)configuracao.Saida.TransmitirNotaFiscalServico).Valor)
            {
                var configuracaoServidor = _configuracaoServidorRepositoryRead.Get(usuarioIdentity);
                if (configuracaoServidor.NFe.ParametrosNfse.IsNotNull())
                {
                    movimentacaoDto.PadraoNfse = configuracaoServidor.NFe.ParametrosNfse.PadraoNfse;
                    movimentacaoDto.PermiteMultiplosServicos = configuracaoServidor.NFe.ParametrosNfse.PermiteMultiplosServicos;
                }
            }

            if (movimentacaoDto.Tipo == TipoMovimentacao.Venda)
            {
                // Item references are parsed and deduplicated, so products shared by several items
                // are loaded in one `GetIn` call for the current user.
                var objectIds = movimentacaoDto.Itens
                    .Select(item => HelperObjectId.TryParseReferencia(item.ProdutoServicoEmpresaReferencia)).Distinct()
                    .ToListEmptyWhenNull();

                var produtosServicosEmpresa =
                    _produtoServicoEmpresaRepositoryRead.GetIn(x => x.Id, objectIds, usuarioIdentity);

                foreach (var itemDto in movimentacaoDto.Itens)
                {
                    // Each item is matched back to its loaded product; items whose product is not
                    // found are skipped by the stock check.
                    var produtoServicoEmpresa = produtosServicosEmpresa.FirstOrDefault(x => x.Id == HelperObjectId.TryParseReferencia(itemDto.ProdutoServicoEmpresaReferencia));
                    if (produtoServicoEmpresa != null)
                    {
                        var produtoEmpresa = produtoServicoEmpresa as ProdutoEmpresa;
                        VerificarEstoqueItem(movimentacaoDaBase, itemDto, produtoEmpresa);
                    }
                }
            }

            return movimentacaoDto;
        }

        /// <summary>
        /// Defaults the responsible seller to the logged-in user's own person record. This happens
        /// only for movements without an Id and without a seller, when the user has a linked person
        /// that exists, is physical and has seller data. Otherwise the DTO is left unchanged.
        /// </summary>
        private void VerificarUsuarioVendedor(IUsuarioIdentity usuarioIdentity, MovimentacaoDto movimentacaoDto)
        {
            if (movimentacaoDto.VendedorResponsavel.Is<PessoaDtoNull>() && string.IsNullOrEmpty(movimentacaoDto.Id))
            {
                var usuario = _usuarioRepositoryRead.PorNome(usuarioIdentity.NomeUsuario);
                if (!usuario.PessoaReferencia.IsDefaultOrEmpty())
                {
                    var pessoa = _pessoaRepositoryRead.GetById(usuario.PessoaReferencia);
                    if (pessoa.IsNotNull() && pessoa.IsFisica && pessoa.To<Fisica>().Vendedor.IsNotNull())
                    {
                        movimentacaoDto.VendedorResponsavel = pessoa.ProjectedAsDto();
                    }
                }
            }
        }
    }
}
