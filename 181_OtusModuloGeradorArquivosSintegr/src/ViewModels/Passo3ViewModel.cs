using MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;
using System.Linq.Expressions;

namespace Otus.Modulo.GeradorArquivosSintegra.ViewModels
{
    /// <summary>
    /// View model for step three: stock inventory options and the valuation basis. Copies its
    /// choices to and from the shared generator settings object.
    /// </summary>
    public class Passo3ViewModel : Infraestrutura.ViewModels.ViewModelDtoBase<GeradorArquivoSintegraDto>
    {
        #region Constructors

        public Passo3ViewModel()
        {
        }

        public Passo3ViewModel(GeradorArquivoSintegraDto dto) : base(dto)
        {
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Propriedade para armazenar o valor da checkbox Gerar Estoque (Registro 74/75)
        /// </summary>
        public bool GerarInventario { get { return GetProperty(() => GerarInventario); } set { SetProperty(() => GerarInventario, value); } }

        /// <summary>
        /// Propriedade para armazenar o valor do Datepicker Data do inventário
        /// </summary>
        public DateTime DataInventario { get { return GetProperty(() => DataInventario); } set { SetProperty(() => DataInventario, value); } }

        /// <summary>
        /// Propriedade para armazenar o valor da checkbox Adicionar produtos com estoque zerado ou negativo no registro 75
        /// </summary>
        public bool AdicionarProdutosComEstoqueZeradoOuNegativo { get { return GetProperty(() => AdicionarProdutosComEstoqueZeradoOuNegativo); } set { SetProperty(() => AdicionarProdutosComEstoqueZeradoOuNegativo, value); } }

        /// <summary>
        /// Propriedade para armazenar o valor do radio Custo Médio
        /// </summary>
        public bool CustoMedio
        {
            get
            {
                return GetProperty(() => CustoMedio);
            }
            set
            {
                SetProperty(() => CustoMedio, value);
            }
        }

        /// <summary>
        /// Propriedade para armazenar o valor do radio Custo
        /// </summary>
        public bool Custo
        {
            get
            {
                return GetProperty(() => Custo);
            }
            set
            {
                SetProperty(() => Custo, value);
            }
        }

        /// <summary>
        /// Propriedade para armazenar o valor do radio Venda
        /// </summary>
        public bool Venda
        {
            get
            {
                return GetProperty(() => Venda);
            }
            set
            {
                SetProperty(() => Venda, value);
            }
        }

        /// <summary>
        /// Propriedade para armazenar o valor do enum escolhido para escriturar o inventário
        /// </summary>
        public ValorEscriturarInventario ValorEscriturarInventario
        {
            get
            {
                // Venda wins over CustoMedio, and CustoMedio over Custo, when more than one radio
                // flag is true. With none set the result falls back to Custo.
                if (Venda)
                    return ValorEscriturarInventario.Venda;

                if (CustoMedio)
                    return ValorEscriturarInventario.CustoMedio;

                return ValorEscriturarInventario.Custo;
            }
        }

        #endregion Properties

        #region Public Methods

        public override void ProjectedAsViewModel()
        {
            GerarInventario = Dto.GerarInventario;
            var mesAnterior = DateTime.Now.AddMonths(-1);
            // The inventory date is always reset to the last day of the previous month and is
            // never read from the settings object. For example, run in March 2024, this gives 29
            // February 2024.
            DataInventario = new DateTime(mesAnterior.Year, mesAnterior.Month, DateTime.DaysInMonth(mesAnterior.Year, mesAnterior.Month));
            AdicionarProdutosComEstoqueZeradoOuNegativo = Dto.AdicionarProdutosComEstoqueZeradoOuNegativo;

            // Only the matching flag is set to true, and the others keep whatever value they had.
            // A value outside these three cases sets no flag, so the getter above reads it back as
            // Custo.
            switch (Dto.ValorEscriturarInventario)
            {
                case ValorEscriturarInventario.CustoMedio:
                    CustoMedio = true;
                    break;

                case ValorEscriturarInventario.Custo:
                    Custo = true;
                    break;

                case ValorEscriturarInventario.Venda:
                    Venda = true;
                    break;
            }
        }

        /// <summary>
        /// Writes the screen values into the settings object. Anything that is not a
        /// GeradorArquivoSintegraDto is left untouched.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            var tipoDto = dto as GeradorArquivoSintegraDto;

            if (HelperObject.IsNull(tipoDto))
                return;

            tipoDto.GerarInventario = GerarInventario;
            tipoDto.DataInventario = DataInventario;
            tipoDto.AdicionarProdutosComEstoqueZeradoOuNegativo = AdicionarProdutosComEstoqueZeradoOuNegativo;
            // Stores the valuation derived from the radio flags, so a tie between flags resolves
            // as the getter orders it.
            tipoDto.ValorEscriturarInventario = ValorEscriturarInventario;
            // Hands on to the base class after this step's fields are copied. Any base logic
            // therefore sees the updated values.
            base.AtualizarDto(ref tipoDto);
        }

        #endregion Public Methods
    }
}
