/*
 * Turns movements into label rows, one per movement object, for printing.
 * AdicionarItensTemporarios walks each movement, decides how many rows it yields, and calls
 * PreencherDadoMovimentacao for each row. That method flattens the person, principal and delivery
 * addresses, company data, object details and movement totals into a DadoMovimentacaoObjeto added
 * to DadosTemporarios. The label count per item is read from NumeroEtiquetasPorItem at the moment
 * each row is built.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Dto;
using Otus.Modulo.Etiquetas.ViewModels.Tipos;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Application.Main.Dto.Movimentacoes;

namespace Otus.Modulo.Etiquetas.ViewModels.EtiquetasImpressao.Tipos
{
    public class BuscaFiltroMovimentacaoObjetoViewModel<T> : BuscaFiltroViewModelBase where T : BaseDto
    {
        public BuscaFiltroMovimentacaoObjetoViewModel(string view) : base(view)
        {
        }

        public override ISelecaoCommandParameter SelecaoCommand()
        {
            return new SelecaoCommandParameter<T>(View, p =>
            {
            }, true);
        }

        /// <summary>
        /// Rows are only appended here, so the caller decides whether DadosTemporarios starts
        /// empty.
        /// </summary>
        public void AdicionarItensTemporarios(IEnumerable<MovimentacaoDto> lista)
        {
            foreach (var movimentacao in lista)
            {
                // A movement with more than one object gives one row per object, so three objects
                // give three rows. With one object or none it gives a single row.
                if (movimentacao.Objetos.Count() > 1)
                {
                    foreach (var movimentacaoObjeto in movimentacao.Objetos)
                    {
                        DadosTemporarios.Adicionar(PreencherDadoMovimentacao(movimentacao, movimentacaoObjeto));
                    }
                    // Continue skips the single-row path below, so a multi-object movement does
                    // not also get an extra row.
                    continue;
                }

                // With no objects, FirstOrDefault yields null and the row is still built with
                // empty object data.
                DadosTemporarios.Adicionar(PreencherDadoMovimentacao(movimentacao, movimentacao.Objetos.FirstOrDefault()));
            }
        }

        /// <summary>
        /// Builds one row from a movement and one of its objects, which may be null.
        /// </summary>
        private DadoMovimentacaoObjeto PreencherDadoMovimentacao(MovimentacaoDto movimentacao, MovimentacaoObjetoDto movimentacaoObjeto)
        {
            // Principal-address municipality, UF and country fall back to an empty string when any
            // link in that chain is null. When movimentacaoObjeto is null, the object fields
            // become null, except the year, which becomes 0, and the warranty date, which becomes
            // the current time. Arguments are positional and many share a type, so their order
            // must match the DadoMovimentacaoObjeto constructor. The inline labels mark the
            // positions. The unlabelled tail carries movement number, emission date, totals,
            // responsible names, priority and weights, then further object fields.
            return new DadoMovimentacaoObjeto(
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

                /*EtiquetasPorItem*/  NumeroEtiquetasPorItem,
                /*Observacao*/            movimentacao.Pessoa.Observacao,

                /*Objeto:Descricao*/  movimentacaoObjeto?.Objeto.Descricao,
                /*Objeto:Serial*/     movimentacaoObjeto?.Objeto.Serial,
                /*Objeto:Placa*/      movimentacaoObjeto?.Objeto.Placa,
                /*Objeto:Chassi*/     movimentacaoObjeto?.Objeto.Chassi,
                /*Objeto:Modelo*/     movimentacaoObjeto?.Objeto.Modelo,
                /*Objeto:Marca*/      movimentacaoObjeto?.Objeto.Marca,
                /*Objeto:Renavam*/    movimentacaoObjeto?.Objeto.Renavam,
                /*Objeto:Cor*/        movimentacaoObjeto?.Objeto.Cor,
                /*Objeto:Ano*/        movimentacaoObjeto?.Objeto.AnoFabricacao ?? 0,
                /*Objeto:Defeito*/    movimentacaoObjeto?.Defeito,
                /*Objeto:Diagnostico*/movimentacaoObjeto?.Diagnostico,
                /*Objeto:Garantia*/   movimentacaoObjeto?.DataGarantia ?? DateTime.Now,

                movimentacao.Numero,
                movimentacao.DataHoraEmissao,
                movimentacao.Total,
                movimentacao.ChaveAcesso,
                movimentacao.TecnicoResponsavel.Nome,
                movimentacao.VendedorResponsavel.Nome,
                movimentacao.Prioridade.Descricao,
                movimentacao.TotalPesoBruto,
                movimentacao.TotalPesoLiquido,
                movimentacaoObjeto?.Objeto.Cilindrada,
                movimentacaoObjeto?.Objeto.Potencia,
                movimentacaoObjeto?.Objeto.Motor,
                movimentacaoObjeto?.Objeto.Segmento);
        }
    }
}
