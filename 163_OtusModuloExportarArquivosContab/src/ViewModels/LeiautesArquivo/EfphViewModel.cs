/*
 * View model for the EFPH export layout that collects the user's options, seeded from a saved
 * EfphDto, and writes them back into the export parameters. The constructor fills two selectable
 * lists from enum value pairs, preselects an item in each, and ties the selected file type to
 * GerarInventario. AtualizarDto turns Periodo into a whole-month date range and builds a new
 * EfphDto from the current property values. NomeArquivo and AtualizarDto both read the selected
 * list items, so each list needs a selection before either is used.
 */
using MelriRa.Application.Main.Dto.Auxiliares.ArquivosContabilidade;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.Models.DadosSistema;
using System;
using System.Collections.Generic;

namespace Otus.Modulo.ExportarArquivosContabilidade.ViewModels.LeiautesArquivo
{
    public class EfphViewModel : LeiauteArquivoViewModel
    {
        #region Contrutores

        public EfphViewModel(EfphDto dto)
            : base(4, "EFPH - PH Softwares")
        {
            // Defaults to the previous month. AtualizarDto uses only its month and year, so the
            // day part never affects the exported range.
            Periodo = DateTime.Today.AddMonths(-1);
            HistoricoIdentificadorSaida = dto.HistoricoIdentificadorSaida;
            HistoricoIdentificadorEntrada = dto.HistoricoIdentificadorEntrada;

            MotivosInventario = new Lista<KeyValuePair<string, MotivoInventarioSpedFiscal>>();
            MotivosInventario.Adicionar(HelperEnum.ObterParDeValores<MotivoInventarioSpedFiscal>());
            // Preselects the motive whose underlying enum value is 1.
            MotivosInventario.Posicionar(x => (int)x.Value == 1);

            TiposArquivo = new Lista<KeyValuePair<string, TipoArquivoEfph>>();
            TiposArquivo.Adicionar(HelperEnum.ObterParDeValores<TipoArquivoEfph>());
            // Preselects the saved file type, comparing the underlying integer values of the two
            // enums.
            TiposArquivo.Posicionar(x => (int)x.Value == (int)dto.TipoArquivo);
            // Each later change of file type overwrites GerarInventario: it becomes true only for
            // Mercadorias and false for any other type, discarding whatever the user had set.
            TiposArquivo.WhenAlterouItemSelecionado.Subscribe(x =>
            {
                GerarInventario = x.Value == TipoArquivoEfph.Mercadorias;
            });

            // Sets the starting value straight from the dto, so it is right whether or not
            // positioning the list above raised the change notification.
            GerarInventario = dto.TipoArquivo == TipoArquivoEfph.Mercadorias;
            DataInventario = DateTime.Today;
        }

        #endregion

        #region Implementações

        public override string NomeArquivo
        {
            // Built from the selected type's description, the logged-in company's name and the
            // DataInicial and DataFinal range, with each date written as ddMMyyyy without
            // separators. It needs a selected file type.
            get { return $"EFPH_{HelperEnum.RetornarDescricao(TiposArquivo.ItemSelecionado.Value)}_{EmpresaLogada.Nome}_{DataInicial:ddMMyyyy}_{DataFinal:ddMMyyyy}.txt"; }
        }

        public override string TipoArquivoWhatsApp
        {
            get { return "EFPH - PH Softwares"; }
        }

        /// <summary>
        /// Coleção de motivos de invetário.
        /// </summary>
        public Lista<KeyValuePair<string, MotivoInventarioSpedFiscal>> MotivosInventario
        {
            get;
            protected set;
        }

        /// <summary>
        /// Coleção de tipos de arquivo.
        /// </summary>
        public Lista<KeyValuePair<string, TipoArquivoEfph>> TiposArquivo
        {
            get;
            protected set;
        }

        #endregion

        #region Propriedades

        /// <summary>
        /// Mês de referência do arquivo.
        /// </summary>
        public DateTime Periodo
        {
            get { return GetProperty(() => Periodo); }
            set { SetProperty(() => Periodo, value); }
        }

        /// <summary>
        /// Histórico a ser usado como Identificador de movimentação de ENTRADA.
        /// </summary>
        public string HistoricoIdentificadorEntrada
        {
            get { return GetProperty(() => HistoricoIdentificadorEntrada); }
            set { SetProperty(() => HistoricoIdentificadorEntrada, value); }
        }

        /// <summary>
        /// Histórico a ser usado como Identificador de movimentação de SAÍDA.
        /// </summary>
        public string HistoricoIdentificadorSaida
        {
            get { return GetProperty(() => HistoricoIdentificadorSaida); }
            set { SetProperty(() => HistoricoIdentificadorSaida, value); }
        }

        /// <summary>
        /// Indica se o inventário deve ser gerado.
        /// </summary>
        public bool GerarInventario
        {
            get { return GetProperty(() => GerarInventario); }
            set { SetProperty(() => GerarInventario, value); }
        }

        /// <summary>
        /// Data do inventário.
        /// </summary>
        public DateTime DataInventario
        {
            get { return GetProperty(() => DataInventario); }
            set { SetProperty(() => DataInventario, value); }
        }

        /// <summary>
        /// Obtém ou define o valor Custo médio.
        /// </summary>
        public bool CustoMedio
        {
            get { return GetProperty(() => CustoMedio); }
            set { SetProperty(() => CustoMedio, value); }
        }

        /// <summary>
        /// Obtém ou define o valor Custo.
        /// </summary>
        public bool Custo
        {
            get { return GetProperty(() => Custo); }
            set { SetProperty(() => Custo, value); }
        }

        /// <summary>
        /// Obtém ou define o valor Venda.
        /// </summary>
        public bool Venda
        {
            get { return GetProperty(() => Venda); }
            set { SetProperty(() => Venda, value); }
        }

        /// <summary>
        /// Obtém a configuração do valor do inventário.
        /// </summary>
        public ValorEscriturarInventario ValorEscriturarInventario
        {
            // Venda takes precedence, then CustoMedio. Custo is the fallback, so it is returned
            // even when all three flags are false, and Custo set alongside CustoMedio still yields
            // CustoMedio.
            get
            {
                if (Venda)
                    return ValorEscriturarInventario.Venda;

                return CustoMedio
                    ? ValorEscriturarInventario.CustoMedio
                    : ValorEscriturarInventario.Custo;
            }
        }

        #endregion

        #region Métodos

        public override void AtualizarDto<T>(ref T dto)
        {
            // Any dto that is not a ParametrosArquivoContabilidadeDto casts to null, and the
            // method then returns without changes.
            var parametroDto = dto as ParametrosArquivoContabilidadeDto;

            if (HelperObject.IsNull(parametroDto))
                return;

            int mes = Periodo.Month, ano = Periodo.Year;
            var dataInicial = new DateTime(ano, mes, 1);
            // DaysInMonth gives the month's real length (28 to 31, leap years included), and
            // 23:59:59 makes the range cover the whole last day. For example, a Periodo in a
            // 30-day month yields day 1 at midnight through day 30 at 23:59:59.
            var dataFinal = new DateTime(ano, mes, DateTime.DaysInMonth(ano, mes), 23, 59, 59);

            parametroDto.DataInicial = dataInicial;
            parametroDto.DataFinal = dataFinal;

            // Replaces any EfphDto already on the parameters rather than updating it, so every
            // field must be assigned here.
            parametroDto.Efph = new EfphDto
            {
                HistoricoIdentificadorEntrada = HistoricoIdentificadorEntrada,
                HistoricoIdentificadorSaida = HistoricoIdentificadorSaida,
                GerarInventario = GerarInventario,
                DataInventario = DataInventario,
                MotivoInventario = MotivosInventario.ItemSelecionado.Value,
                ValorEscriturarInventario = ValorEscriturarInventario,
                TipoArquivo = TiposArquivo.ItemSelecionado.Value
            };
        }

        public override void Dispose()
        {
            // Releases the resources held by the motives list.
            MotivosInventario.Dispose();
        }

        #endregion
    }
}
