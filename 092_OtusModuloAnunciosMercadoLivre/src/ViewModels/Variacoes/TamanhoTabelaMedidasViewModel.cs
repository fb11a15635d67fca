/*
 * Holds one size row of a measurement table, with an optional equivalence choice and a numeric
 * measure; the two requirement flags decide which of them must be filled for the row to count as
 * valid.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.MercadosLivres;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace Otus.Modulo.AnunciosMercadoLivre.ViewModels.Variacoes
{
    public class TamanhoTabelaMedidasViewModel : BindableBase
    {
        public bool ExigeEquivalencia { get; set; }

        public bool ExigeMedida { get; set; }

        public string Tamanho { get; set; } = string.Empty;

        public AtributoOpcaoDto Equivalencia { get => GetProperty(() => Equivalencia); set =>SetProperty(() => Equivalencia,value); }

        public List<AtributoOpcaoDto> Equivalencias { get; set; } = new List<AtributoOpcaoDto>();

        public decimal Medida { get => GetProperty(() => Medida); set => SetProperty(() => Medida, value); }

        /// <summary>
        /// When ExigeEquivalencia is false this is true; otherwise Equivalencia must be non-null
        /// with a Valor that HelperString.IsNullOrEmpty does not flag.
        /// </summary>
        public bool EquivalenciaValida => !ExigeEquivalencia || (Equivalencia != null && !HelperString.IsNullOrEmpty(Equivalencia.Valor));

        /// <summary>
        /// Example: with ExigeMedida true, Medida 0 gives false and Medida 0.5 gives true.
        /// </summary>
        public bool MedidaValida => !ExigeMedida || (Medida > 0);

        public bool Valido => MedidaValida && EquivalenciaValida;
    }
}
