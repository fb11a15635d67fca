/*
 * Builds the delivery-date part of a transport document from values set one at a time: callers
 * chain SetarTipoData, SetarData and, for a period, SetarDataFinal, then call Criar, which picks
 * the ComDataBase subtype from the stored TipoData. A date never set reaches the result as
 * DateTime.MinValue.
 */
namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.Complemento
{
    using System;
    using Infrastructure.Crosscutting.Enum;
    using TiposEntrega;

    public class DataFactory
    {
        TipoData _tipoData;
        DateTime _data;
        DateTime _dataFim;

        public DataFactory SetarTipoData(TipoData tipoData)
        {
            _tipoData = tipoData;
            return this;
        }

        public DataFactory SetarData(DateTime data)
        {
            _data = data;
            return this;
        }

        public DataFactory SetarDataFinal(DateTime dataFim)
        {
            _dataFim = dataFim;
            return this;
        }

        public ComDataBase Criar()
        {
            switch (_tipoData)
            {
                case TipoData.SemData:
                    return new SemData();

                case TipoData.Entrega:
                case TipoData.Coleta:
                case TipoData.ProgramadaOrcamento:
                    // The three single-date kinds share one shape, and the enum's numeric value is
                    // passed on as the period type, so renumbering TipoData changes the value
                    // written.
                    return ComData.Criar().ComDataProgramada(_data).ComTipoPeriodo((int)_tipoData);

                case TipoData.NoPeriodo:
                    return NoPeriodo.Criar().ComDataInicio(_data).ComDataFim(_dataFim);

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
