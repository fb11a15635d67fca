/*
 * Turns the effecting of a fiscal document into post-sale follow-up appointments, and cancels
 * those appointments when the document is cancelled. On the effecting event, incoming and purchase
 * notes are skipped, as are documents of one fixed person reference. Each appointment is owned by
 * the user found by the name in the document's history. A client-level day count yields one
 * appointment per document; otherwise each product with a first-contact day count yields its own.
 * On cancellation, every appointment whose post-sale reference equals the document id gets status
 * 7.
 */
using System;
using System.Linq;
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Agendamentos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Usuarios;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Events.MovimentacoesEv;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Domain.Main.Handlers
{
    [DoNotVirtualize]
    public class AgendamentoHandler :
        IDomainEventHandler<EfetivouDocumentoFiscalEvent>,
        IDomainEventHandler<CancelouDocumentoFiscalEvent>
    {
        private readonly IAgendamentoRepositoryWrite _agendamentoRepositoryWrite;
        /// <summary>
        /// Read side, used only by Cancelar to find the appointments that follow up a given
        /// document.
        /// </summary>
        private readonly IRepositoryRead<Agendamento> _agendamentoRepositoryRead;
        /// <summary>
        /// Queried with the distinct product references of the document's non-cancelled items.
        /// </summary>
        private readonly IProdutoServicoEmpresaRepositoryRead _produtoServicoRepositoryRead;
        /// <summary>
        /// Resolves the appointment owner from the user name stored in the document history.
        /// </summary>
        private readonly IUsuarioRepositoryRead _usuarioRepositoryRead;

        public AgendamentoHandler(IAgendamentoRepositoryWrite agendamentoRepositoryWrite,
            IRepositoryRead<Agendamento> agendamentoRepositoryRead, 
            IProdutoServicoEmpresaRepositoryRead produtoServicoRepositoryRead, 
            IUsuarioRepositoryRead usuarioRepositoryRead)
        {
            _agendamentoRepositoryWrite = agendamentoRepositoryWrite;
            _agendamentoRepositoryRead = agendamentoRepositoryRead;
            _produtoServicoRepositoryRead = produtoServicoRepositoryRead;
            _usuarioRepositoryRead = usuarioRepositoryRead;
        }

        public void Handle(EfetivouDocumentoFiscalEvent domainEvent)
        {
            domainEvent.Entity.ToDo(movimentacao =>
            {
                if (movimentacao is NotaFiscalEletronicaEntrada)
                    return;

                if (movimentacao is NotaFiscalCompra) 
                    return;

                var tipoPessoa = movimentacao.Pessoa;

                // Documents of this one person reference create no appointment.
                if (tipoPessoa.PessoaReferencia.ToString() == "59257eeac1546a18c0360ef3")
                    return;

                // The user is fetched before either branch, so both branches take usuario.Id and
                // usuario.Nome from it.
                var usuario = _usuarioRepositoryRead.PorNome(movimentacao.Historico.NomeUsuario);

                // A missing Cliente counts as zero days, which sends the flow to the per-product
                // branch.
                var diasContatoPosVenda = tipoPessoa.Cliente?.DiasContatoPosVenda ?? 0;

                if (diasContatoPosVenda > 0)
                {
                    // Example: with 7 days, an event handled at 10:00 books a slot from 10:00
                    // seven days later, ending at 11:00 because the end time adds one hour.
                    var dataHoraAgendamentoCliente = DateTime.Now.AddDays(tipoPessoa.Cliente.DiasContatoPosVenda);

                    // Only items whose IItemSaidaProduto view has a seller are kept, and repeated
                    // names are collapsed, so sellers X, X and Y are later joined as "X; Y".
                    var vendedorNomesCliente = movimentacao.Itens
                        .Where(w => w.To<IItemSaidaProduto>()?.Vendedor.IsNotNull() ?? false)
                        .Select(s => s.To<IItemSaidaProduto>()?.Vendedor?.Nome.ToStringEmptyWhenNull()).Distinct();

                    if (vendedorNomesCliente.IsNull())
                        return;

                    // The phone is the main number, falling back to the WhatsApp number when it is
                    // null; the subject carries the document type's short description and its
                    // number.
                    var agendamento = Agendamento.Criar()
                        .ComUsuarioReferencia(usuario.Id.ToString())
                        .ComUsuarioNome(usuario.Nome)
                        .ComEmpresaReferencia(movimentacao.EmpresaReferencia.ToString())
                        .ComDataHoraInicial(dataHoraAgendamentoCliente)
                        .ComDataHoraFinal(dataHoraAgendamentoCliente.AddHours(1))
                        .ComPessoaReferencia(tipoPessoa.PessoaReferencia.ToString())
                        .ComPessoaNome(tipoPessoa.Nome)
                        .ComTelefone(tipoPessoa.TelefonePrincipal ?? tipoPessoa.TelefoneWhatsApp)
                        .ComPosVendaMovimentacaoReferencia(movimentacao.Id.ToString())
                        .ComAssunto($"Pós-venda - {movimentacao.Tipo.RetornarDescricaoCurta()} Nº {movimentacao.Numero}")
                        .ComObservacao(string.Empty)
                        .ComLabel(1)
                        .ComStatus(4)
                        .ComCancelado(false)
                        .ComVendedorNome(string.Join("; ", vendedorNomesCliente))
                        .Build();

                    _agendamentoRepositoryWrite.AddAsync(agendamento);
                    // Once the client-level appointment is added, no product rule is checked for
                    // this document.
                    return;
                }

                // Cancelled items are left out of both the product lookup and the per-product
                // seller names.
                var itens = domainEvent.Entity.Itens.Where(w => !w.Cancelado);

                var produtosServicosEmpresas = _produtoServicoRepositoryRead
                    .GetIn(x => x.Id, itens.Select(s => s.ProdutoServicoEmpresaReferencia).Distinct());

                if (produtosServicosEmpresas.IsNull()) 
                    return;

                foreach (var produtoServicoEmpresa in produtosServicosEmpresas)
                {
                    // A return here ends the whole callback, so products after the first one
                    // without a ProdutoServico or with zero days get no appointment.
                    if (produtoServicoEmpresa.ProdutoServico.IsNull() ||
                        produtoServicoEmpresa.ProdutoServico
                            .DiasPrimeiroContatoPosVenda == 0)
                        return;

                    var prodServ = produtoServicoEmpresa.ProdutoServico;

                    // Each product gets its start time from its own day count, again with a
                    // one-hour slot.
                    var dataHoraAgendamentoInicio = DateTime.Now.AddDays(prodServ.DiasPrimeiroContatoPosVenda);

                    // Seller names come only from items of this product, so each appointment lists
                    // just the sellers who sold it.
                    var vendedorNomes = itens
                        .Where(w => w.ProdutoServicoEmpresaReferencia.Equals(produtoServicoEmpresa.Id) &&
                                    (w.To<IItemSaidaProduto>()?.Vendedor.IsNotNull() ?? false))
                        .Select(s => s.To<IItemSaidaProduto>()?.Vendedor?.Nome.ToStringEmptyWhenNull()).Distinct();

                    if (vendedorNomes.IsNull())
                        return;

                    // Same fields as the client-level appointment, but the subject also holds the
                    // upper-cased product description, which tells the per-product appointments
                    // apart.
                    _agendamentoRepositoryWrite.AddAsync(Agendamento.Criar()
                        .ComUsuarioReferencia(usuario.Id.ToString())
                        .ComUsuarioNome(usuario.Nome)
                        .ComEmpresaReferencia(movimentacao.EmpresaReferencia.ToString())
                        .ComDataHoraInicial(dataHoraAgendamentoInicio)
                        .ComDataHoraFinal(dataHoraAgendamentoInicio.AddHours(1))
                        .ComPessoaReferencia(tipoPessoa.PessoaReferencia.ToString())
                        .ComPessoaNome(tipoPessoa.Nome)
                        .ComTelefone(tipoPessoa.TelefonePrincipal ?? tipoPessoa.TelefoneWhatsApp)
                        .ComPosVendaMovimentacaoReferencia(movimentacao.Id.ToString())
                        .ComAssunto($"Pós-venda '{prodServ.Descricao.ToUpper()}' - {movimentacao.Tipo.RetornarDescricaoCurta()} Nº {movimentacao.Numero}")
                        .ComObservacao(string.Empty)
                        .ComLabel(1)
                        .ComStatus(4)
                        .ComCancelado(false)
                        .ComVendedorNome(string.Join("; ", vendedorNomes))
                        .Build());
                }
            });
        }

        public void Handle(CancelouDocumentoFiscalEvent domainEvent)
        {
            // Cancelar is passed as the callback and applied to the event's entity.
            domainEvent.Entity.ToDo(Cancelar);
        }

        void Cancelar(Movimentacao movimentacao)
        {
            // The same two document types skipped on effecting are skipped here.
            if (movimentacao.Is<NotaFiscalCompra>())
                return;

            if (movimentacao.Is<NotaFiscalEletronicaEntrada>())
                return;

            // Matches the post-sale reference that the effecting handler filled with this
            // document's id.
            var agendamentos = _agendamentoRepositoryRead.GetByFields(x => x.PosVendaMovimentacaoReferencia.Equals(movimentacao.Id));

            // Appointments are updated in place rather than removed, each one found getting status
            // 7.
            foreach (var agendamento in agendamentos)
                _agendamentoRepositoryWrite.Update(agendamento.ComStatus(7));
        }
    }
}
