/*
 * CSV export layout, id 1, where the user picks a separator, whether to write a header, and which
 * movement fields go into the file in what order. The constructor restores these choices from the
 * saved DTO, the two commands edit the selected field list, and AtualizarDto writes the current
 * choices back into the parameters.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.ArquivosContabilidade;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.ArquivoCsv;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.ArquivoCsv.Classes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using DevExpress.Mvvm;
using System;
using Otus.Infraestrutura.Models;

namespace Otus.Modulo.ExportarArquivosContabilidade.ViewModels.LeiautesArquivo
{
    public class ArquivoCsvViewModel : LeiauteArquivoViewModel
    {
        public ArquivoCsvViewModel(ArquivoCsvDto arquivoCsvDto)
            : base(1, "CSV - Movimentações das contas")
        {
            GerarCabecalho = arquivoCsvDto.GerarCabecalho;

            // Separator entries carry padding for display; they are compared with the saved
            // separator and parsed only after LimparEspacos.
            Separadores = new Lista<string>();
            Separadores.Adicionar(new List<string>()
            {
                "    ;    ",
                "    ,   ",
                "    |   "
            });
            Separadores.Posicionar(x => x.LimparEspacos().Equals(arquivoCsvDto.Separador.ToString()));

            PropriedadesDisponiveis = new Lista<PropriedadeCsv>();
            // Every field of a movement record is offered, with the first one starting selected.
            PropriedadesDisponiveis.Adicionar(MovimentoContaRegistroCsv.Criar().ObterPropriedades());
            PropriedadesDisponiveis.PosicionarNoPrimeiro();

            PropriedadesSelecionadas = new Lista<PropriedadeCsv>();
            // Saved fields are restored in ascending Posicao order.
            PropriedadesSelecionadas.Adicionar(arquivoCsvDto.PropriedadesSelecionadas.OrderBy(x => x.Posicao).Select(x => new PropriedadeCsv(x.Descricao, x.Identificador, x.Posicao)));
            PropriedadesSelecionadas.PosicionarNoPrimeiro();

            // Adding is allowed only for a non-null field whose Identificador is not yet in the
            // selected list, which keeps that list free of duplicates.
            AdicionarCommand = new DelegateCommand<PropriedadeCsv>(PropriedadesSelecionadas.Adicionar, valor => valor != null && !PropriedadesSelecionadas.Existe(x => x.Identificador.Equals(valor.Identificador)));
            RemoverCommand = new DelegateCommand<PropriedadeCsv>(PropriedadesSelecionadas.Remover);
        }

        public bool GerarCabecalho
        {
            get { return GetProperty(() => GerarCabecalho); }
            set { SetProperty(() => GerarCabecalho, value); }
        }
        public Lista<string> Separadores { get; set; }
        public Lista<PropriedadeCsv> PropriedadesDisponiveis { get; set; }
        public Lista<PropriedadeCsv> PropriedadesSelecionadas { get; set; }
        public override string NomeArquivo { get { return String.Format("MovimentosContas_{0}_{1:ddMMyyyy}_{2:ddMMyyyy}.csv", DadosSistema.EmpresaLogada.Nome, DataInicial, DataFinal); } }
        public override string TipoArquivoWhatsApp { get { return String.Format("CSV - Movimentações das contas");} }
        public ICommand AdicionarCommand { get; set; }
        public ICommand RemoverCommand { get; set; }

        public override void AtualizarDto<T>(ref T dto)
        {
            var parametros = dto as ParametrosArquivoContabilidadeDto;
            if (HelperObject.IsNull(parametros))
            {
                return;
            }

            parametros.ArquivoCsv = new ArquivoCsvDto
            {
                PropriedadesSelecionadas = PropriedadesSelecionadas.Itens.Select((propriedade, i) => new PropriedadeCsvDto { Posicao = i, Descricao = propriedade.Descricao, Identificador = propriedade.Identificador }),
                Separador = char.Parse(Separadores.ItemSelecionado.LimparEspacos()),
                GerarCabecalho = GerarCabecalho,
            };
        }

        public override void Dispose()
        {
            Separadores.Dispose();
            PropriedadesDisponiveis.Dispose();
            PropriedadesSelecionadas.Dispose();
        }
    }
}
