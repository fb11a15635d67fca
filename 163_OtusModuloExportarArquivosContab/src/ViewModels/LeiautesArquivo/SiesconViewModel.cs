/*
 * Represents a layout with a branch code copied from the DTO and a lookup of TipoArquivoSiescon
 * values. The selected value both shapes the file name and is written back by AtualizarDto
 * alongside the code.
 */
using MelriRa.Application.Main.Dto.Auxiliares.ArquivosContabilidade;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using System.Collections.Generic;
using System.Linq;

namespace Otus.Modulo.ExportarArquivosContabilidade.ViewModels.LeiautesArquivo
{
    public class SiesconViewModel : LeiauteArquivoViewModel
    {
        public SiesconViewModel(SiesconDto dto) : base(7, "Siescon")
        {
            CodigoEstabelecimento = dto.CodigoEstabelecimento;

            #region [ Lookup ]

            TiposArquivo = new Lista<KeyValuePair<string, TipoArquivoSiescon>>();
            TiposArquivo.Adicionar(HelperEnum.ObterParDeValores<TipoArquivoSiescon>());
            // The selection starts on the last pair of the enumeration. dto.TipoArquivo is not
            // read in this constructor.
            TiposArquivo.PosicionarNoUltimo();

            #endregion [ Lookup ]
        }

        public string CodigoEstabelecimento
        {
            get { return GetProperty(() => CodigoEstabelecimento); }
            set { SetProperty(() => CodigoEstabelecimento, value); }
        }

        public Lista<KeyValuePair<string, TipoArquivoSiescon>> TiposArquivo { get; protected set; }

        public override string NomeArquivo
        {
            // The selected type comes first in the name, and string.Format renders an enum value
            // as its member name. The name is recomputed on every read, so changing the selection
            // changes the file name, e.g. <type>_Siescon_<company>_<ddMMyyyy>_<ddMMyyyy>.txt.
            get { return string.Format("{0}_Siescon_{1}_{2:ddMMyyyy}_{3:ddMMyyyy}.txt", TiposArquivo.ItemSelecionado.Value, Otus.Infraestrutura.Models.DadosSistema.EmpresaLogada.Nome, DataInicial, DataFinal); }
        }

        public override string TipoArquivoWhatsApp
        {
            get { return "Siescon"; }
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var d = dto as ParametrosArquivoContabilidadeDto;
            if (HelperObject.IsNull(d))
                return;

            // d.Siescon is replaced as a whole. A null code becomes an empty string, and the type
            // is whatever is selected at the time of the call.
            d.Siescon = new SiesconDto
            {
                CodigoEstabelecimento = HelperString.ToStringEmptyWhenNull(CodigoEstabelecimento),
                TipoArquivo = TiposArquivo.ItemSelecionado.Value
            };
        }

        public override void Dispose()
        {
        }
    }
}
