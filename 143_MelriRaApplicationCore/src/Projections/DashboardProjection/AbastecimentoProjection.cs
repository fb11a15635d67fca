/*
 * Maps one RegistroAbastecimento to an AbastecimentoDigiWeb through the Criar builder chain,
 * taking the company's DigiWebExternalCode from the supplied Pessoa list and copying, truncating
 * or trimming each record field into the builder.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Abastecimentos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Service.DigiWeb.Classes;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.DashboardProjection
{
    public static class AbastecimentoProjection
    {
        public static AbastecimentoDigiWeb Morfar(this RegistroAbastecimento abastecimento, IEnumerable<Pessoa> empresas)
        {
            // Compares the record's EmpresaReferencia with each Pessoa Id, and the first match
            // supplies the EmpresaId below.
            var empresa = empresas.FirstOrDefault(x => x.Id.Equals(abastecimento.EmpresaReferencia));

            // Ativo is always true here, and DataHora feeds both the data and hora fields.
            // TruncarValor gets 4 for unit price and volume and 2 for the total and both
            // encerrante readings. Text fields pass per-field limits to CopiarTexto (150, 24, 5
            // and 10).
            return AbastecimentoDigiWeb.Criar()
                .ComAtivo(true)
                .ComExternalCode(abastecimento.Id.ToStringEmptyWhenDefault())
                .ComEmpresaId(empresa.DigiWebExternalCode)
                .Comproduto_id(abastecimento.IdProduto)
                .Comproduto_descricao(abastecimento.ProdutoDescricao.CopiarTexto(150))
                .Comnumero_bico(abastecimento.NumeroBicoSoftware)
                .Comdata(abastecimento.DataHora)
                .Comhora(abastecimento.DataHora)
                .Compreco_unitario(abastecimento.PrecoUnitario.TruncarValor(4))
                .Comvolume(abastecimento.Volume.TruncarValor(4))
                .Comvalor_total(abastecimento.ValorTotal.TruncarValor(2))
                .Comencerrante_inicial(abastecimento.EncerranteInicial.TruncarValor(2))
                .Comencerrante_final(abastecimento.EncerranteFinal.TruncarValor(2))
                .Comcodigo_cliente(abastecimento.CodigoCliente.CopiarTexto(24))
                .Comcodigo_frentista(abastecimento.CodigoFrentista.CopiarTexto(24))
                .Comnumero_tanque(abastecimento.NumeroTanque.CopiarTexto(5))
                .Comnumero_bomba(abastecimento.NumeroBomba)
                .Comnumero_slave(abastecimento.NumeroSlave.CopiarTexto(10))
                .Comsituacao(abastecimento.Situacao.CopiarTexto(10));
        }
    }
}
