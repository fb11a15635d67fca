/*
 * Turns movements into label rows, one per physical volume unit, each numbered as position over
 * total within its movement. AdicionarItensTemporarios expands each volume by its Quantidade and
 * hands every unit to PreencherDadoMovimentacao. That method flattens person, addresses, company
 * data, volume details, movement totals and carrier data into a DadoMovimentacaoVolume appended to
 * DadosTemporarios. The label count per item is read from NumeroEtiquetasPorItem and passed in as
 * an argument.
 */
using System.Linq;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Dto;
using Otus.Modulo.Etiquetas.ViewModels.Tipos;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Application.Main.Dto.Movimentacoes;

namespace Otus.Modulo.Etiquetas.ViewModels.EtiquetasImpressao.Tipos
{
    public class BuscaFiltroMovimentacaoVolumeViewModel<T> : BuscaFiltroViewModelBase where T : BaseDto
    {
        public BuscaFiltroMovimentacaoVolumeViewModel(string view) : base(view)
        {
        }

        public override ISelecaoCommandParameter SelecaoCommand()
        {
            return new SelecaoCommandParameter<T>(View, p =>
            {
            }, true);
        }

        public void AdicionarItensTemporarios(IEnumerable<MovimentacaoDto> lista)
        {
            foreach (var movimentacao in lista)
            {
                // The total counts units, not volume entries, so volumes with Quantidade 2 and 1
                // give a total of 3.
                var volumeTotal = movimentacao.Volumes.Sum(x => x.Quantidade);
                // The counter restarts at 1 for every movement, so numbering never carries across
                // movements.
                var volumeContador = 1;
                foreach (var volume in movimentacao.Volumes)
                {
                    // A volume with Quantidade 0 adds no row, and a movement without volumes adds
                    // none at all.
                    for (int i = 0; i < volume.Quantidade; i++)
                    {
                        // Continuing the example, the three rows get "1/3", "2/3" and "3/3". Each
                        // row repeats the full data of its volume entry.
                        DadosTemporarios.Adicionar(PreencherDadoMovimentacao(movimentacao, volume, NumeroEtiquetasPorItem, $"{volumeContador}/{volumeTotal}"));
                        volumeContador++;
                    }
                }
            }
        }

        private DadoMovimentacaoVolume PreencherDadoMovimentacao(MovimentacaoDto movimentacao, VolumeDto volume, long etiquetasPorItem, string volumeContador)
        {
            // Principal-address municipality, UF and country fall back to an empty string when any
            // link is null. Volume quantity and weights fall back to 0 for a null volume. Carrier
            // name, trade name and formatted document become null when there is no carrier, and
            // the trade name also becomes null when there is no Juridica. Arguments are positional
            // and must follow the DadoMovimentacaoVolume constructor order, with the "n/total"
            // label text last.
            return new DadoMovimentacaoVolume(
                /*Pessoa*/            movimentacao.Pessoa.Nome,
                /*Telefone*/          movimentacao.Pessoa.TelefonePrincipal.Numero,
                /*Logradouro*/        movimentacao.Pessoa.EnderecoPrincipal.Logradouro,
                /*Numero*/            movimentacao.Pessoa.EnderecoPrincipal.Numero,
                /*Bairro*/            movimentacao.Pessoa.EnderecoPrincipal.Bairro,
                /*CEP*/               movimentacao.Pessoa.EnderecoPrincipal.Cep,
                /*Municipio*/         movimentacao.Pessoa.EnderecoPrincipal.Municipio?.Nome ?? string.Empty,
                /*UF*/                movimentacao.Pessoa.EnderecoPrincipal.Municipio?.UF?.Sigla ?? string.Empty,
                /*Pais*/              movimentacao.Pessoa.EnderecoPrincipal.Municipio?.UF?.Pais?.Nome ?? string.Empty,

                /*Entrega:Logradouro*/  movimentacao.Pessoa.EnderecoEntrega.Logradouro,
                /*Entrega:Numero*/      movimentacao.Pessoa.EnderecoEntrega.Numero,
                /*Entrega:Bairro*/      movimentacao.Pessoa.EnderecoEntrega.Bairro,
                /*Entrega:CEP*/         movimentacao.Pessoa.EnderecoEntrega.Cep,
                /*Entrega:Municipio*/   movimentacao.Pessoa.EnderecoEntrega.Municipio.Nome,
                /*Entrega:UF*/          movimentacao.Pessoa.EnderecoEntrega.Municipio.UF.Sigla,
                /*Entrega:Pais*/        movimentacao.Pessoa.EnderecoEntrega.Municipio.UF.Pais.Nome,

                /*Empresa*/           movimentacao.Pessoa.Juridica.NomeFantasia,
                /*Representante*/     movimentacao.Pessoa.Juridica.NomeDoResponsavel,
                /*CPF*/               movimentacao.Pessoa.CpfCnpjFormatado,
                /*CNPJ*/              movimentacao.Pessoa.CpfCnpjFormatado,
                /*Email*/             movimentacao.Pessoa.EmailPrincipal.Endereco,

                /*EtiquetasPorItem*/  etiquetasPorItem,
                /*Observacao*/            movimentacao.Pessoa.Observacao,

                /*Volume:Quantidade*/ volume?.Quantidade ?? 0,
                /*Volume:Especie*/    volume?.Especie,
                /*Volume:Marca*/      volume?.Marca,
                /*Volume:Numeracao*/  volume?.Numeracao,
                /*Volume:PesoLiquido*/volume?.PesoLiquido ?? 0,
                /*Volume:PesoBruto*/  volume?.PesoBruto ?? 0,

                movimentacao.Numero,
                movimentacao.DataHoraEmissao,
                movimentacao.Total,
                movimentacao.ChaveAcesso,
                movimentacao.TecnicoResponsavel.Nome,
                movimentacao.VendedorResponsavel.Nome,
                movimentacao.Prioridade.Descricao,
                movimentacao.TotalPesoBruto,
                movimentacao.TotalPesoLiquido,
                movimentacao.Transportadora?.Nome,
                movimentacao.Transportadora?.Juridica?.NomeFantasia,
                movimentacao.Transportadora?.CpfCnpjFormatado,
                volumeContador);
        }
    }
}
