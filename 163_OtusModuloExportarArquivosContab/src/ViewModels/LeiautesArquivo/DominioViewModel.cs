/*
 * Domínio Sistemas export layout, id 5, whose only option is the PIS/COFINS contribution type,
 * offered as codes N, C and S with Portuguese labels and saved as the code.
 */
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.Auxiliares.ArquivosContabilidade;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.ExportarArquivosContabilidade.ViewModels.LeiautesArquivo
{
    public class DominioViewModel : LeiauteArquivoViewModel
    {
        public DominioViewModel(DominioDto dto)
            : base(5, "Domínio Sistemas")
        {
            TipoContribuicaoPisCofins = new Lista<KeyValuePair<string, string>>();
            TipoContribuicaoPisCofins.Adicionar(new KeyValuePair<string, string>("N", "Não cumulativo"));
            TipoContribuicaoPisCofins.Adicionar(new KeyValuePair<string, string>("C", "Cumulativo"));
            TipoContribuicaoPisCofins.Adicionar(new KeyValuePair<string, string>("S", "Sem incidência"));
            // The saved code positions the list only when it is non-empty; otherwise the selection
            // is left to the list itself.
            if(!string.IsNullOrEmpty(dto.TipoContribuicaoPisCofins))
            {
                TipoContribuicaoPisCofins.Posicionar(x => x.Key.Equals(dto.TipoContribuicaoPisCofins));
            }
        }

        public Lista<KeyValuePair<string, string>> TipoContribuicaoPisCofins { get; set; }

        /// <summary>
        /// Prefix, company name, then start and end dates as ddMMyyyy form the .txt file name.
        /// </summary>
        public override string NomeArquivo { get { return string.Format("DominioSistemas_{0}_{1:ddMMyyyy}_{2:ddMMyyyy}.txt", Otus.Infraestrutura.Models.DadosSistema.EmpresaLogada.Nome, DataInicial, DataFinal); } }
        public override string TipoArquivoWhatsApp { get { return "Domínio Sistemas"; } }

        public override void AtualizarDto<T>(ref T dto)
        {
            var dtoDominio = dto as ParametrosArquivoContabilidadeDto;
            if (HelperObject.IsNull(dtoDominio))
            {
                return;
            }

            // Only the Key of the selected pair, such as "C" for Cumulativo, reaches the DTO.
            var dominio = new DominioDto
                          {
                              TipoContribuicaoPisCofins = TipoContribuicaoPisCofins.ItemSelecionado.Key,
                          };
            dtoDominio.Dominio = dominio;
        }

        public override void Dispose()
        {
        }
    }
}
