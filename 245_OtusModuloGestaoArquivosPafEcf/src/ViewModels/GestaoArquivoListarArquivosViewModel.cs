/*
 * Result view model for the file listing. It has nothing to project and always reports valid.
 * PreencherResposta stores the response's file answers as Arquivos and throws
 * NullReferenceException if the response or its RespostaArquivos is null.
 */
using System.Collections.Generic;
using Otus.Infraestrutura.ViewModels;
using MelriRa.Infrastructure.Crosscutting.EnvioPafEcf.ConsultaPendencias;

namespace Otus.Modulo.GestaoArquivosPafEcf.ViewModels
{
    public class GestaoArquivoListarArquivosViewModel : ViewModelDtoBase<ArquivoEstoque>
    {
        public override void ProjectedAsViewModel()
        {
        }

        public override bool Valido
        {
            get
            {
                return true;
            }
        }

        public IEnumerable<Arquivo> Arquivos
        {
            get { return this.GetProperty(() => Arquivos); }
            set { this.SetProperty(() => Arquivos, value); }
        }

        public void PreencherResposta(RespostaListarArquivos resposta)
        {
            this.Arquivos = resposta.RespostaArquivos.RespostasArquivo;
        }
    }
}
