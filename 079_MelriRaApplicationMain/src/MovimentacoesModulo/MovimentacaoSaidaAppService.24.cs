using MelriRa.Application.Main.Dto.Cadastros.NaturezasOperacao;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Departamentos;
using System.Linq;
using System.Security.Cryptography;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Contracts.MovimentacoesModulo;
using MelriRa.Application.Core.Projections.AuxiliaresProjection;
using MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas;
using MelriRa.Application.Core.Projections.CadastrosProjection.TabelasPreco;
using MelriRa.Application.Core.Projections.FinanceirosProjection.PagamentosRecebimentos;
using MelriRa.Application.Core.Projections.MovimentacoesProjection;
using MelriRa.Application.Core.Projections.MovimentacoesProjection.PessoasHistorico;
using MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos;
using MelriRa.Application.Core.Projections.CadastrosProjection.Integracoes.TokenAtualizacao;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Clientes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.ProdutosServico.Construcoes.Executores;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens.RelacionamentosMovimentacao;
using MelriRa.Domain.Main.Services;
using MelriRa.Domain.Main.Services.Relacionamentos.TratadorRelacionamento.Exportar;
using MelriRa.Domain.Main.Services.Relacionamentos.TratadorRelacionamento.Integracoes.ReverterExportar;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Integracoes.Comuns;
using MoreLinq;
using MelriRa.Domain.Main.Services.Relacionamentos.TratadorRelacionamento;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.CondicoesPagamentoAgg;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.ProdutosServico.Categorias;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens.ItensSaida.ServicosSaida;
using MelriRa.Domain.Main.Services.Relacionamentos;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Cadastros.NaturezasOperacao.IndicadoresPresenca.CondicoesPagamentoSefaz;
using MelriRa.Application.Main.Dto.Configuracao.Interfaces;
using MelriRa.Application.Main.Dto.Convenios;
using MelriRa.Application.Main.Dto.Financeiros;
using MelriRa.Application.Main.Dto.IntegracoesClientes.Animal;
using MelriRa.Application.Main.Dto.IntegracoesClientes.Detalhamentos;
using MelriRa.Application.Main.Dto.IntegracoesClientes.Lotes;
using MelriRa.Application.Main.Dto.IntegracoesClientes.NcmServico;
using MelriRa.Application.Main.Dto.IntegracoesClientes.OrdensServico;
using MelriRa.Application.Main.Dto.IntegracoesClientes.OrdensServico.Servicos.Executores;
using MelriRa.Application.Main.Dto.IntegracoesClientes.OrdensServico.Servicos.Servicos;
using MelriRa.Application.Main.Dto.IntegracoesClientes.Paciente;
using MelriRa.Application.Main.Dto.IntegracoesClientes.Receituario;
using MelriRa.Application.Main.Dto.Notificacao;
using MelriRa.Application.Main.Dto.Sincronizacoes.Pafs.Indices;
using MelriRa.Application.Main.Dto.Sincronizacoes.Pafs.StatusPafs;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Pagamentos;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.PontosAcessos;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Recebimentos;
using MelriRa.Domain.Main.Services.Estoques;
using MelriRa.Domain.Main.Services.Financeiros;
using MelriRa.Domain.Main.Services.Financeiros.Estornos;
using MelriRa.Domain.Main.Services.Financeiros.FormasPagamento;
using MelriRa.Domain.Main.Services.Fiscais;
using MelriRa.Domain.Main.Services.Fiscais.Integracoes.Validadores;
using MelriRa.Domain.Main.Services.IntegracoesClientes.Animais;
using MelriRa.Domain.Main.Services.IntegracoesClientes.Comandas;
using MelriRa.Domain.Main.Services.IntegracoesClientes.Detalhamento;
using MelriRa.Domain.Main.Services.IntegracoesClientes.Lotes;
using MelriRa.Domain.Main.Services.IntegracoesClientes.Lotes.AplicacaoVacinas;
using MelriRa.Domain.Main.Services.IntegracoesClientes.Pacientes;
using MelriRa.Domain.Main.Services.IntegracoesClientes.Receitas;
using MelriRa.Domain.Main.Services.Multiempresas.ElementosEmpresa;
using MelriRa.Domain.Main.Services.Pedidos;
using MelriRa.Domain.Main.Services.ServicosMovimentacoes;
using MelriRa.Infrastructure.Crosscutting.Concentrador;
using MelriRa.Infrastructure.Crosscutting.Exceptions;
using MelriRa.Infrastructure.Crosscutting.Extensions;
using MelriRa.Infrastructure.Crosscutting.Integracoes.Nfes.NotaFiscalEletronicaAmbienteGestao;
using MelriRa.Infrastructure.Crosscutting.Utils;
using MelriRa.Infrastructure.Validation;
using MelriRa.Infrastructure.Crosscutting.DFe.Calculo;
using MelriRa.Infrastructure.Crosscutting.DFe.CriticaStrategyTributos;
using MelriRa.Infrastructure.Crosscutting.DFe.Fronteiras;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica;
using MelriRa.Infrastructure.Crosscutting.DFe.SnkEletronica.Helper;
using MelriRa.Infrastructure.Crosscutting.DFe.Strategy.Base;
using MelriRa.Infrastructure.Crosscutting.DFe.Strategy.Exceptions;
using MelriRa.Infrastructure.Crosscutting.DFe.Strategy.Validacao;
using MelriRa.Infrastructure.Crosscutting.Filtering;
using MelriRa.Infrastructure.Crosscutting.Integracoes.Concentrador;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Integracoes.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Aspnet.Mapper.Session;
using MelriRa.Infrastructure.Crosscutting.Notifications;
using MelriRa.Infrastructure.Crosscutting.Utils.ArchitectureUtil;
using MelriRa.Infrastructure.Data.Main.Seedwork;
using MelriRa.Infrastructure.Reports.MovimentacaoSaida;
using MelriRa.Infrastructure.Reports.MovimentacaoSaida.Massificado;
using MelriRa.Infrastructure.Reports.MovimentacaoSaida.Massificado.DataSources;
using MelriRa.Infrastructure.Reports.MovimentacaoSaida.Massificado.Impressao;
using MelriRa.Infrastructure.Reports.MovimentacaoSaida.OrdensServico;
using MelriRa.Infrastructure.Reports.MovimentacaoSaida.Orcamento;
using MelriRa.Infrastructure.Reports.MovimentacaoSaida.Pedido;
using MelriRa.Infrastructure.Reports.MovimentacaoSaida.PedidoVenda;
using MelriRa.Infrastructure.Reports.MovimentacaoSaida.RomaneioEntrega;
using MelriRa.Infrastructure.Reports.MovimentacaoSaida.RomaneioEntrega.Pedidos;
using MelriRa.Infrastructure.Reports.MovimentacaoSaida.Venda.VendaProduto;
using MelriRa.Infrastructure.Reports.Policies;
using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Reactive.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.Remoting.Channels;
using System.Web;
using System.Web.UI;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.Categorias;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.Construcoes;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.Produtos;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.ProdutosServico;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.Servicos;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.Servicos.Executores;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.Suprimentos;
using MelriRa.Application.Main.Dto.Cadastros.TabelasPreco;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesIcms;
using MelriRa.Application.Main.Dto.Financeiros.FormasPagamentos;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Application.Main.Dto.Fiscais;
using MelriRa.Application.Main.Dto.Fiscais.ListagemDocumentos;
using MelriRa.Application.Main.Dto.IntegracoesClientes;
using MelriRa.Application.Main.Dto.Pedidos;
using MelriRa.Application.Main.Dto.ServidorCrediario.EnvioDocumentoCrediario.Enums;
using MelriRa.Application.Main.Dto.Sincronizacoes.Pafs;
using MelriRa.Application.Main.Dto.Sincronizacoes.Pafs.AberturaLeituraCheque;
using MelriRa.Application.Main.Dto.Sincronizacoes.Pafs.Ecfs;
using MelriRa.Application.Main.Dto.Sincronizacoes.Pafs.Enums;
using MelriRa.Application.Main.Dto.Sincronizacoes.Pafs.ParametroEcf;
using MelriRa.Application.Main.Dto.Sincronizacoes.Pafs.Sangrias;
using MelriRa.Application.Main.Dto.Sincronizacoes.Pafs.Suprimentos;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.GraficosPersonalizados;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Embarcacoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.FormasPagamentos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Objetos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Animais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Inscricoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Tecnicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Veiculos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.ProdutosServico.Construcoes.ConstrucoesBasicas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.ProdutosServico.Construcoes.ConstrucoesComplexas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.ProdutosServico.Construcoes.ConstrucoesComposicoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.ProdutosServico.Servicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.ProdutosServico.Servicos.Executores;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.ProdutosServico.Suprimentos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TabelasPreco;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Transportadoras;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Comissoes;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.TiposDocumento;
using MelriRa.Domain.Main.Aggregates.ListagemDocumentosAgg;
using MelriRa.Domain.Main.Aggregates.MenuAplicativo;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens.ItensEntrada;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens.ItensEntrada.ProdutosEntrada;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens.ItensSaida.ProdutosSaida;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Main.Services.Financeiros.Indicadores;
using MelriRa.Domain.Main.Services.IntegracoesClientes;
using MelriRa.Domain.Main.Services.IntegracoesClientes.Odonto;
using MelriRa.Domain.Main.Services.Multiempresas;
using MelriRa.Infrastructure.Crosscutting.DFe.CriticaSaidaPublication;
using MelriRa.Infrastructure.Crosscutting.DFe.Strategy.Fabricas;
using MelriRa.Infrastructure.Crosscutting.DFe.Strategy.Reforma;
using MelriRa.Infrastructure.Crosscutting.DFe.Validacao;
using MelriRa.Infrastructure.Crosscutting.DFe.Validacao.ValidadorReformaTributaria;
using MelriRa.Infrastructure.Crosscutting.DFe.Strategy;
using MelriRa.Infrastructure.Crosscutting.DFe.Strategy.MensagemSistemaCriticaProcessamento;
using MelriRa.Infrastructure.Crosscutting.DFe.Strategy.Validacao.Exceptions;
using MelriRa.Infrastructure.Crosscutting.Exceptions.Exceptions;
using MelriRa.Infrastructure.Crosscutting.Filtering.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Filtering.Movimentacoes.Exportacao;
using MelriRa.Infrastructure.Crosscutting.Localizacao;
using MelriRa.Infrastructure.Crosscutting.Reforma.PedidoCompra;
using MelriRa.Infrastructure.Crosscutting.Reforma.PedidoCompra.FreteSeguro;
using MelriRa.Infrastructure.Data.Core.Specification;
using MelriRa.Infrastructure.Reports.Formularios.ControleRemessa.Dtos;
using MelriRa.Infrastructure.Reports.Formularios.CupomNaoFiscalOrdemServico.DataSources;
using MelriRa.Infrastructure.Reports.Formularios.CupomNaoFiscalOrdemServico.Impressao;
using MelriRa.Infrastructure.Reports.Formularios.CupomNaoFiscalOrdemServico.Impressao.ReportGeracaoVenda;
using MelriRa.Infrastructure.Reports.Formularios.CupomNaoFiscalOrdemServico.Impressao.ReportRecebimentoConvenio;
using MelriRa.Infrastructure.Reports.Formularios.CupomPadraoVenda.DataSources;
using MelriRa.Infrastructure.Reports.Formularios.MultiplaEscolhaDinamico.DataSources;
using MelriRa.Infrastructure.Reports.Formularios.MultiplaEscolhaDinamico.FiltrarRelatorio;
using MelriRa.Infrastructure.Reports.Formularios.MultiplaEscolhaDinamico.FiltrarRelatorio.Movimentacoes;
using MelriRa.Infrastructure.Reports.Formularios.MultiplaEscolhaDinamico.FiltrarRelatorio.Movimentacoes.RemessaMercadoria;
using MelriRa.Infrastructure.Reports.Formularios.MultiplaEscolhaDinamico.Impressao;
using MelriRa.Infrastructure.Reports.Formularios.MultiplaEscolhaDinamico.Impressao.Movimentacoes.Remessas;
using MelriRa.Infrastructure.Reports.Formularios.NotaDebitoCredito;
using MelriRa.Infrastructure.Reports.Formularios.NotaDebitoCredito.Impressao;
using MelriRa.Infrastructure.Reports.Formularios.PedidoOrcamento.DataSources;
using MelriRa.Infrastructure.Reports.Formularios.PedidoOrcamento.Impressao;
using MelriRa.Infrastructure.Reports.Formularios.PedidoOrcamento.Impressao.OrdemNotificacao;
using MelriRa.Infrastructure.Reports.Formularios.PedidoOrcamento.Impressao.Pedido;
using MelriRa.Infrastructure.Reports.Formularios.PedidoOrcamento.Impressao.Pedido.Servico;
using MelriRa.Infrastructure.Reports.Formularios.PedidoOrcamento.Impressao.Pedido.Token;
using MelriRa.Infrastructure.Reports.Formularios.PedidoOrcamento.Impressao.Pedido.Venda;
using MelriRa.Infrastructure.Reports.Formularios.PedidoOrcamento.Impressao.PedidoOrdemServico;
using MelriRa.Infrastructure.Reports.Formularios.PedidoOrcamento.Impressao.PreVenda;
using MelriRa.Infrastructure.Reports.Formularios.PedidoOrcamento.Impressao.Serie;
using MelriRa.Infrastructure.Reports.Formularios.PedidoOrcamento.Impressao.Serie.Fabricas;
using MelriRa.Infrastructure.Reports.Formularios.PedidoOrcamento.Impressao.Serie.Helper;
using MelriRa.Infrastructure.Reports.Formularios.PedidoOrcamento.Impressao.Serie.ImpressaoNotaCorrecao;
using MelriRa.Infrastructure.Reports.Formularios.PedidoOrcamento.Impressao.Serie.OrdemServico;
using MelriRa.Infrastructure.Reports.Formularios.PedidoOrcamento.Impressao.Serie.Venda;
using MelriRa.Infrastructure.Reports.Formularios.PedidoVenda;
using MelriRa.Infrastructure.Reports.Formularios.PedidoVenda.Impressao;
using MelriRa.Infrastructure.Reports.Formularios.RecebimentoConvenio;
using MelriRa.Infrastructure.Reports.Formularios.RecebimentoConvenio.Impressao;
using MelriRa.Infrastructure.Reports.Formularios.VendaOrcamento.DataSources;
using MelriRa.Infrastructure.Reports.Formularios.VendaOrcamento.Impressao;
using MelriRa.Infrastructure.Reports.Policies.Impressao;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Pedidos;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Plugins;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Reembolsos;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.RemessaMercadorias;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.TabelasPadrao.OracleTabelas;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.TabelasPadrao.TsTabelas.Ncms;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.TabelasPadrao.TsTabelas.Unidades;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Objetos.Configuracoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Objetos.Construcoes.ConstrucoesBasicas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Objetos.Construcoes.ConstrucoesComplexas.ConstrucoesExecutores;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Objetos.Construcoes.ConstrucoesComposicoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Objetos.Construcoes.ConstrucoesRecursos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Objetos.Objetos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Objetos.Objetos.Veiculos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Objetos.Servicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Objetos.Suprimentos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Operacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.ProdutosServico.Construcoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.ProdutosServico.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.ProdutosServico.Produtos.PivGestao;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
namespace MelriRa.Application.Main.MovimentacoesModulo
{
    public partial class MovimentacaoSaidaAppService : IMovimentacaoSaidaAppService, IMovimentacaoAppService, IReferenciaEmpresaAppService<MovimentacaoBaseDto>, IReferenciaAtualizarEmpresaAppService<MovimentacaoBaseDto>
    {
        private async Task<MovimentacaoDto> ObterMovimentacaoFatorOutrosCustos(IUsuarioIdentity usuarioIdentity, MovimentacaoDto dtoOrigem, string[] idsMovimentacoes)
        {
            // Reads the first Configuracao from the person-configuration context; with LINQ First,
            // an empty set throws instead of returning null.
            Configuracao configuracao = _configuracaoPessoaRepositoryRead.DbContext.Get<Configuracao>().First();
            // dtoAtualizado is the object returned at the end. Every header delegate below writes
            // into it, and the installment fallback checks it.
            MovimentacaoDto dtoAtualizado = new MovimentacaoDto();
            List<MovimentacaoReferenciadaDto> referenciasMovimentacoes = new List<MovimentacaoReferenciadaDto>();
            // Accumulates one ItemDto per distinct item key. The product loop searches this list
            // before adding, so its contents at any moment decide whether an item merges or
            // becomes a new entry.
            List<ItemDto> itensAtualizados = new List<ItemDto>();
            List<DocumentoFiscalReferenciadoDto> documentosFiscaisEletronicos = new List<DocumentoFiscalReferenciadoDto>();
            // The header delegates, the installment steps and the item loop all read from this
            // instance.
            Movimentacao movimentacao = new Movimentacao();
            movimentacao.ToDo<IMovimentacaoIndicadorOperacaoConsumidorFinal>(delegate (IMovimentacaoIndicadorOperacaoConsumidorFinal mov)
            {
                dtoAtualizado.IndicadorOperacao = mov.IndicadorOperacaoConsumidorFinal.ProjectedAsDto();
            });
            // Copies the buyer-presence indicator the same way. Unlike the person fields below, it
            // is assigned unconditionally.
            movimentacao.ToDo<IMovimentacaoIndicadorPresencaComprador>(delegate (IMovimentacaoIndicadorPresencaComprador mov)
            {
                dtoAtualizado.IndicadorPresencaComprador = mov.IndicadorPresencaComprador.ProjectedAsDto();
            });
            movimentacao.ToDo<IMovimentacaoVendedor>(delegate (IMovimentacaoVendedor movimentacaoVendedor)
            {
                // Writes the vendor only while the DTO still holds the PessoaDtoNull null object,
                // so the first non-null vendor wins and later ones never overwrite it.
                if (!movimentacaoVendedor.Vendedor.IsNull() && dtoAtualizado.VendedorResponsavel.Is<PessoaDtoNull>())
                {
                    // The vendor is projected through the person-history projection, so the DTO
                    // carries the historical snapshot rather than a fresh person lookup.
                    dtoAtualizado.VendedorResponsavel = movimentacaoVendedor.Vendedor.ProjectedPessoaHistoricoAsDto();
                }
            });
            movimentacao.ToDo<IMovimentacaoTecnico>(delegate (IMovimentacaoTecnico movimentacaoTecnico)
            {
                // Same first-wins rule as the vendor: the technician is set only when the movement
                // has one and the DTO still holds PessoaDtoNull.
                if (!movimentacaoTecnico.Tecnico.IsNull() && dtoAtualizado.TecnicoResponsavel.Is<PessoaDtoNull>())
                {
                    dtoAtualizado.TecnicoResponsavel = movimentacaoTecnico.Tecnico.ProjectedPessoaHistoricoAsDto();
                }
            });
            movimentacao.ToDo<IMovimentacaoTabelaPreco>(delegate (IMovimentacaoTabelaPreco movimentacaoTabelaPreco)
            {
                // The price table follows the first-wins rule too, checked against the
                // TabelaPrecoDtoNull null object instead of a plain null.
                if (!movimentacaoTabelaPreco.TabelaPreco.IsNull() && dtoAtualizado.TabelaPreco.Is<TabelaPrecoDtoNull>())
                {
                    dtoAtualizado.TabelaPreco = movimentacaoTabelaPreco.TabelaPreco.ProjectedAsDto();
                }
            });
            movimentacao.ToDo<IMovimentacaoObservacao>(delegate (IMovimentacaoObservacao movimentacaoObservacao)
            {
                // Observations accumulate instead of being replaced. The first one is appended
                // without a separator, and each later one is prefixed with Environment.NewLine;
                // for example "A" then "B" yields "A" + newline + "B".
                if (dtoAtualizado.Observacao.IsNullOrEmpty())
                {
                    dtoAtualizado.Observacao += $"{movimentacaoObservacao.Observacao}";
                }
                else
                {
                    dtoAtualizado.Observacao += $"{Environment.NewLine}{movimentacaoObservacao.Observacao}";
                }
            });
            movimentacao.ToDo<IMovimentacaoTranportadora>(delegate (IMovimentacaoTranportadora movimentacaoTransportadora)
            {
                // The carrier is set once, first-wins, from its person-history projection. The
                // vehicle lookup below happens only in that same case.
                if (!movimentacaoTransportadora.Transportadora.IsNull() && dtoAtualizado.Transportadora.Is<PessoaDtoNull>())
                {
                    dtoAtualizado.Transportadora = movimentacaoTransportadora.Transportadora.ProjectedPessoaHistoricoAsDto();
                    // Loads the full Pessoa by the carrier's reference because the history
                    // projection does not carry the vehicle portfolio.
                    Pessoa pessoaTransportadora = _pessoaRepositoryRead.GetById(movimentacaoTransportadora.Transportadora.PessoaReferencia);
                    // Vehicles are copied only when the loaded person is flagged as a carrier and
                    // has at least one vehicle; otherwise the DTO keeps whatever vehicle list the
                    // projection produced.
                    if (pessoaTransportadora.IsTransportadora && pessoaTransportadora.Carteira.Veiculos.Any())
                    {
                        dtoAtualizado.Transportadora.Veiculos = pessoaTransportadora.Carteira.Veiculos.ProjectedAsCollectionDto();
                    }
                }
                // The volume block is nested inside the carrier delegate, so volumes are collected
                // only when that delegate runs.
                movimentacao.ToDo<IMovimentacaoVolume>(delegate (IMovimentacaoVolume movimentacaoVolume)
                {
                    // ToListEmptyWhenNull turns a null Volumes into an empty list, so the first
                    // append works. New volumes are added after existing ones rather than
                    // replacing them.
                    List<VolumeDto> volumes = dtoAtualizado.Volumes.ToListEmptyWhenNull();
                    volumes.AddRange(movimentacaoVolume.Volumes.ProjectedAsCollectionDto());
                    dtoAtualizado.Volumes = volumes;
                });
            });
            // Installments are read from the payment-receipt data only inside the
            // DocumentoAuxiliar block. Each run replaces PagamentosRecebimentos with that object's
            // parcels instead of appending.
            movimentacao.ToDo<DocumentoAuxiliar>(delegate (DocumentoAuxiliar x)
            {
                movimentacao.ToDo<IMovimentacaoPagamentoRecebimento>(delegate (IMovimentacaoPagamentoRecebimento pr)
                {
                    ((MovimentacaoBaseDto)dtoAtualizado).PagamentosRecebimentos = pr.PagamentoRecebimento.Parcelas.ProjectedAsCollectionDto().ToListEmptyWhenNull();
                });
            });
            // Fallback when no block above assigned installments.
            // CriarPagamentosRecebimentosUnicoDesdobramento builds them from the movement's
            // payment indicator using the plan, payment-form and document-species repositories. An
            // empty list from the block above is not null, so it does not trigger this fallback.
            if (dtoAtualizado.PagamentosRecebimentos.IsNull())
            {
                ((MovimentacaoBaseDto)dtoAtualizado).PagamentosRecebimentos = movimentacao.CriarPagamentosRecebimentosUnicoDesdobramento(movimentacao.IndicadorPagamento, _planoPagamentoRepositoryRead, _formaPagamentoRepositoryRead, _referenciaEspecieDocumentoPagamentoRecebimentoReadOnlyRepository).ProjectedAsCollectionDto().ToListEmptyWhenNull();
            }
            // Only product items with a non-default department reference are processed. The &
            // operator does not short-circuit, so the IItemSaidaDepartamento cast runs for every
            // item, including non-products. Select is lazy, so each item's department lookup
            // happens as the foreach reaches it.
            foreach (IItem item in movimentacao.MovimentacaoAparelho.Itens.Where((IItem x) => x.ProdutoServico.TipoProdutoServico.IsProduto & ((IItemSaidaDepartamento)x).DepartamentoReferencia != default(ObjectId)).Select(delegate (IItem x)
            {
                // The Select mutates the item in place: it stores the department's Codigo as text,
                // plus the department reference as an ObjectId string, on the same Item instance
                // the loop body then uses.
                Item obj = (Item)x;
                obj.CodigoDepartamentoFornecido = _departamentoRepositoryRead.GetById(((IItemSaidaDepartamento)x).DepartamentoReferencia, _departamentoRepositoryRead.IncludesProjectionBaseQuery).Codigo.ToString();
                obj.CodigoDepartamentoReferenciaFornecido = ((IItemSaidaDepartamento)x).DepartamentoReferencia.ToString();
                return obj;
            }))
            {
                // Both per-company records are reset for each item, so a product without a company
                // record never inherits the previous item's tax data.
                ProdutoServicoEmpresa produtoServicoEmpresa = null;
                ProdutoEmpresa produtoEmpresa = null;
                // Loads every per-company record for this product reference. The check below
                // expects at most one.
                List<ProdutoServicoEmpresa> produtosServicoEmpresa = _produtoServicoEmpresaRepositoryRead.Query().Where((ProdutoServicoEmpresa x) => x.ProdutoServicoReferencia == item.ProdutoServico.ProdutoServicoReferencia).ToList();
                if (!produtosServicoEmpresa.NullOrEmpty())
                {
                    // First is taken before the duplicate check, but with more than one record the
                    // method throws before using it.
                    produtoServicoEmpresa = produtosServicoEmpresa.First();
                    if (produtosServicoEmpresa.Count > 1)
                    {
                        // Duplicate per-company records for one product reference stop the whole
                        // operation with a referential-integrity exception that names the
                        // reference.
                        throw new DbReferencialIntegrityException(string.Format("Mais de um registro de ProdutoServico Multiempresa com a referência informada ({0}). Deve ser excluído o(s) registro(s) incorreto(s).", item.ProdutoServico.ProdutoServicoReferencia.ToString()));
                    }
                    else if (item.CodigoEspecificadorSubstituicaoTributaria.IsNullOrEmpty())
                    {
                        // When the item has no substitution-specifier code, it takes the code, the
                        // federal taxation and the ICMS percentages from the company record. Items
                        // that already carry a code keep their own tax data here.
                        item.CodigoEspecificadorSubstituicaoTributaria = produtoServicoEmpresa.CodigoEspecificadorSubstituicaoTributaria.ToStringEmptyWhenNull();
                        // Picks the federal taxation whose Id equals TributacaoFederalReferencia.
                        // First throws if the record's collection has no matching entry.
                        item.TributacaoFederal = produtoServicoEmpresa.TributacoesFederal.Where((TributacaoFederal x) => ((EntityBase)x).Id == produtoServicoEmpresa.TributacaoFederalReferencia).First();
                        item.PercentuaisTributacaoIcms = produtoServicoEmpresa.PercentualTributacaoIcms;
                    }
                    // Uses the ProdutoEmpresa already attached to the company record, and falls
                    // back to loading it by ProdutoEmpresaReferencia when the navigation is null.
                    produtoEmpresa = produtoServicoEmpresa.ProdutoEmpresa ?? _produtoEmpresaRepositoryRead.GetById((ObjectId)produtoServicoEmpresa.ProdutoEmpresaReferencia);
                }
                // Merge key, all parts compared as strings: product reference, unit price, typed
                // observation, department reference, vendor reference and linked object id. A
                // missing department, vendor or object on both sides becomes an empty string, so
                // such items still match. For example, two units of one product at 10.00 with
                // equal observation, department and vendor merge, while one at 10.00 and one at
                // 12.00 become two entries.
                ItemDto itemDtoAtualizado = itensAtualizados.ToListEmptyWhenNull().FirstOrDefault((ItemDto x) => item.ProdutoServico.ProdutoServicoReferencia.Equals(ObjectId.Parse(x.ProdutoServico.Id)) && x.PrecoUnitario == item.PrecoUnitario && x.ObservacaoDigitada == item.ObservacaoDigitada && x.DepartamentoReferencia.TryParseReferencia().ToStringEmptyWhenDefault() == item.To<IItemSaidaDepartamento>()?.DepartamentoReferencia.ToStringEmptyWhenDefault() && x.VendedorResponsavel.Id.TryParseReferencia().ToStringEmptyWhenDefault() == item.VendedorReferencia.ToStringEmptyWhenDefault() && (x.MovimentacaoObjeto?.Objeto?.Id.TryParseReferencia().ToStringEmptyWhenDefault() ?? string.Empty) == (item.To<ItemDocumentoAuxiliarSaidaProdutoObjeto>()?.Objeto?.Objeto?.Id.ToStringEmptyWhenDefault() ?? string.Empty));
                // No existing entry matches, so this item starts a new DTO entry.
                if (itemDtoAtualizado.IsNull())
                {
                    // The new entry is mapped with company-aware references from the current Item,
                    // which already carries the department code set in the Select.
                    ItemDto novoItem = movimentacao.MapIntoReferenciaByEmpresaDto<Item, ItemDto, ItemReferenciaDto>((Item)item);
                    // When a company product record exists, its substitution-specifier code
                    // overwrites the mapped one.
                    produtoEmpresa.ToDo<ProdutoEmpresa>(delegate (ProdutoEmpresa x)
                    {
                        novoItem.CodigoEspecificadorSubstituicaoTributaria = ((ProdutoEmpresaPersistencia)x).CodigoEspecificadorSubstituicaoTributaria.ToStringEmptyWhenNull();
                        // The fiscal-benefit code is sent only when the item's Percentual has
                        // EnviarCodigoBeneficioFiscal set; otherwise it is an empty string. When
                        // sent, the company product's own code wins, and the Percentual's code is
                        // used only if the company code is null or empty.
                        novoItem.CodigoBeneficioFiscalUf = (novoItem.Percentual.EnviarCodigoBeneficioFiscal ? (string.IsNullOrEmpty(((ProdutoEmpresaPersistencia)x).CodigoBeneficioFiscalUf) ? novoItem.Percentual.CodigoBeneficioFiscalUf.ToStringEmptyWhenNull() : ((ProdutoEmpresaPersistencia)x).CodigoBeneficioFiscalUf.ToStringEmptyWhenNull()) : string.Empty);
                    });
                    itensAtualizados.Add(novoItem);
                    // A new entry ends this item's processing; the merge steps and the service
                    // scan below run only for items that matched an existing entry.
                    continue;
                }
                // Merging adds this item's quantity to the matched entry through
                // IncrementarQuantidadeSeToleranciaMaximaPermitida, rather than creating a second
                // line.
                itemDtoAtualizado.IncrementarQuantidadeSeToleranciaMaximaPermitida(item.Quantidade);
                // Tax collections on the merged entry are replaced by the current item's company
                // data. With no company record, the ?. chain leaves them null.
                itemDtoAtualizado.TributacaoFederais = produtoServicoEmpresa?.TributacoesFederal?.ProjectedAsCollectionDto();
                itemDtoAtualizado.TributacaoIcms = produtoServicoEmpresa?.PercentualTributacaoIcms?.ProjectedAsCollectionDto();
                // The substitution-specifier and fiscal-benefit codes of the merged entry are
                // overwritten with the current item's values, so the last merged item decides
                // them.
                itemDtoAtualizado.CodigoEspecificadorSubstituicaoTributaria = item.CodigoEspecificadorSubstituicaoTributaria;
                itemDtoAtualizado.CodigoBeneficioFiscalUf = item.CodigoBeneficioFiscalUf;
                // For each merged product item, every service item of the movement is scanned. The
                // scan repeats once per merged product, so a service can be processed several
                // times.
                foreach (ItemDocumentoAuxiliarSaidaServico itemServico in movimentacao.MovimentacaoAparelho.Itens.Where((IItem x) => x is ItemDocumentoAuxiliarSaidaServico))
                {
                    // Service matching mixes sources: product reference, price and technician come
                    // from the service item, while observation and department come from the
                    // current product item. The last term matches when either the linked object id
                    // or the animal reference agrees.
                    ItemDto itemServicoDtoAtualizado = itensAtualizados.ToListEmptyWhenNull().FirstOrDefault((ItemDto x) => ((ItemBase)itemServico).ProdutoServico.ProdutoServicoReferencia.Equals(ObjectId.Parse(x.ProdutoServico.Id)) && x.PrecoUnitario == ((Item)itemServico).PrecoUnitario && x.ObservacaoDigitada == item.ObservacaoDigitada && x.TecnicoResponsavel.Id.TryParseReferencia().ToStringEmptyWhenDefault() == ((ItemBase)itemServico).TecnicoReferencia.ToStringEmptyWhenDefault() && x.DepartamentoReferencia.TryParseReferencia().ToStringEmptyWhenDefault() == item.To<IItemSaidaDepartamento>().DepartamentoReferencia.ToStringEmptyWhenDefault() && (x.MovimentacaoObjeto.Objeto.Id.TryParseReferencia().ToStringEmptyWhenDefault() == itemServico.To<ItemDocumentoAuxiliarSaidaServico>()?.Objeto?.Objeto?.Id.ToStringEmptyWhenDefault() || x.MovimentacaoAnimal.AnimalReferencia?.TryParseReferencia().ToStringEmptyWhenDefault() == itemServico.To<IItemDocumentoAuxiliarOrdemServico>()?.Animal?.AnimalReferencia?.TryParseReferencia().ToStringEmptyWhenDefault()));
                    if (itemServicoDtoAtualizado.IsNull())
                    {
                        // With no matching service entry, a new DTO mapped from item, the current
                        // loop item, is appended, and the scan moves on to the next service.
                        itensAtualizados.Add(movimentacao.MapIntoReferenciaByEmpresaDto<Item, ItemDto, ItemReferenciaDto>((Item)item));
                        continue;
                    }
                    // A matching service entry receives the product item's quantity and the
                    // product's company tax collections. These are null when that product has no
                    // company record.
                    itemServicoDtoAtualizado.IncrementarQuantidadeSeToleranciaMaximaPermitida(item.Quantidade);
                    itemServicoDtoAtualizado.TributacaoFederais = produtoServicoEmpresa?.TributacoesFederal?.ProjectedAsCollectionDto();
                    itemServicoDtoAtualizado.TributacaoIcms = produtoServicoEmpresa?.PercentualTributacaoIcms?.ProjectedAsCollectionDto();
                }
            }
            // ToAntesSalvar builds the pre-save DTO from the movement using the report-viewer
            // repository and the date service; the empty ItemDto array passes no extra items.
            MovimentacaoDto movimentacaoBase = movimentacao.ToAntesSalvar(_visualizadorJsonRelatorioRepositoryRead, _dateTimeService, new ItemDto[0]);
            // The pre-save items are replaced wholesale by the merged list, so entries produced
            // inside ToAntesSalvar do not survive.
            movimentacaoBase.Itens = itensAtualizados;
            // All parcels of the original DTO are queued for deletion. The next statement then
            // rebuilds the pre-save installments by percentage over the new DTO, with the same
            // plan, payment-form and species repositories as the fallback above.
            movimentacaoBase.MovimentacaoPagamentoRecebimento.ParcelasExcluir.AddRangeSafely(dtoOrigem.MovimentacaoPagamentoRecebimento.Parcelas);
            ((MovimentacaoBaseDto)movimentacaoBase).PagamentosRecebimentos = movimentacao.CriarPagamentosRecebimentosPorPercentual(movimentacaoBase, _planoPagamentoRepositoryRead, _formaPagamentoRepositoryRead, _referenciaEspecieDocumentoPagamentoRecebimentoReadOnlyRepository).ProjectedAsCollectionDto().ToListEmptyWhenNull();
            // The returned object is dtoAtualizado with the header fields, volumes and
            // installments gathered above.
            return dtoAtualizado;
        }
    }
}
