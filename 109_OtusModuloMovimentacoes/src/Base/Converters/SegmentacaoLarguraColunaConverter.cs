/*
 * Converts a bool or a movement type into a WPF grid column width. It picks the first or the last
 * "|"-separated number from the binding parameter, depending on whether item segmentation applies.
 */
namespace Otus.Modulo.Movimentacoes.Base.Converters
{
    using MelriRa.Infrastructure.Crosscutting.Enum;
    using Otus.Infraestrutura.Models.DadosSistema;
    using System;
    using System.Globalization;
    using System.Windows.Data;

    public class SegmentacaoLarguraColunaConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var segmentacao = (value is bool && (bool)value) || (value is TipoMovimentacao && (TipoMovimentacao)value == TipoMovimentacao.OrcamentoVenda
                && ConfiguracaoDto.Saida.UtilizarFuncionalidadeSegmentacaoItensOrcamento.Valor);
            var parametros = (parameter?.ToString() ?? "0|0").Split('|');
            // For example, the parameter "120|0" gives 120 when segmentation applies and 0
            // otherwise. A null parameter or an unparsable number gives width 0.
            double.TryParse(segmentacao ? parametros[0] : parametros[parametros.Length - 1], NumberStyles.Any, CultureInfo.InvariantCulture, out var valor);
            return new System.Windows.GridLength(valor);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => null;
    }
}
