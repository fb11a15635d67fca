/*
 * Represents one A2 record: a payment method's amount for a date and document type. It is built
 * through Criar and the fluent Com methods, which set a field on the same instance and return it.
 * Layout writes a fixed-width line with no delimiters. ObterRegistroPafNfce copies the fields into
 * a RegistroA2PafNfce, which codes the document type differently and adds two blank fields.
 */
using MelriRa.Infrastructure.Crosscutting.File;
using System;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Interfaces;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Types;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo;

namespace MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Classes
{
    public class RegistroA2 : Registro, IRegistroA2PafEcf
    {
        private DateTime _data;

        public override TipoDeOcorrencia Ocorrencia => TipoDeOcorrencia.Opcional;

        public override string REG => "A2";

        public DateTime Data
        {
            get
            {
                // default(DateTime) is 1 January of year 1, so an unset date matches this check.
                // The check runs on every read, so each read of an unset Data appends another copy
                // of the message to Erros. This includes the reads made by Layout and
                // ObterRegistroPafNfce.
                if(_data.FormatarData(FormatoData.MesDiaAno) == "01/01/0001")
                {
                    Erros.Add("Campo Data não foi informado.");
                }
                return _data;
            }
            set
            {
                _data = value;
            }

        }
        public string MeioDePagamento { get; set; }
        public TipoDeDocumento TipoDoDocumento { get; set; }
        public decimal Valor { get; set; }

        public decimal ObterValor()
        {
            // A cancelled record returns its amount negated; for example, Valor 10.50 gives
            // -10.50. Layout writes Valor itself, not this signed value.
            if (!Cancelamento)
            {
                return Valor;
            }
            return Valor * decimal.MinusOne;
        }

        public static RegistroA2 Criar()
        {
            return new RegistroA2();
        }

        public RegistroA2 ComData(DateTime data)
        {
            Data = data;
            return this;
        }

        public RegistroA2 ComMeioPagamento(string meioPagamento)
        {
            MeioDePagamento = meioPagamento;
            return this;
        }

        public RegistroA2 ComTipoDocumento(TipoDeDocumento tipoDeDocumento)
        {
            TipoDoDocumento = tipoDeDocumento;
            return this;
        }

        public RegistroA2 ComValor(decimal valor)
        {
            Valor = valor;
            return this;
        }

        public RegistroA2 ComCancelamento(bool cancelado)
        {
            Cancelamento = cancelado;
            return this;
        }

        public bool Cancelamento { get; private set; }

        public string NumeroDeFabricacao { get; set; } 

        public override string Layout()
        {
            // The fields are sized to 2, 25, 1 and 12 characters. When ChaveValida is false, the
            // spaces in MeioDePagamento become question marks. The document code is the enum's
            // integer value.
            return $"{REG.FormatarAlfanumericoPafEcf(2)}" +
                   $"{Data.FormatarData(FormatoData.DiaMesAno)}" +
                   $"{MeioDePagamento.FormatarAlfanumericoPafEcf(25).Evidenciar(ChaveValida)}" +
                   $"{((int)TipoDoDocumento).FormatarAlfanumericoPafEcf(1)}" +
                   $"{Valor.FormatarNumericoPafEcf(12, 2, false)}";
        }

        public IRegistro ObterRegistroPafNfce()
        {
            // NumeroDeFabricacao is not carried into the new record.
            return RegistroA2PafNfce.Criar()
            .ComData(Data)
            .ComCancelamento(Cancelamento)
            .ComMeioDePagamento(MeioDePagamento)
            .ComTipoDoDocumento(TipoDoDocumento)
            .ComValor(Valor);
        }
    }
}
