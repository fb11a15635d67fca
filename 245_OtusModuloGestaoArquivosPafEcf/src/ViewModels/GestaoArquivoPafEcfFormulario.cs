/*
 * Builds the editable form around a new ArquivoReducaoZ and registers two tabs, Redução Z and
 * stock, each wrapping its own view model; the ficha view model reads the selected tab from this
 * form.
 */
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.GestaoArquivosPafEcf.ViewModels
{
    public class GestaoArquivoPafEcfFormulario : FormularioEditavel<ArquivoReducaoZ>
    {
        public GestaoArquivoPafEcfFormulario() : base(new ArquivoReducaoZ())
        {
            AdicionarProjetarAbas(
                new GestaoArquivoReducaoZAbaViewModel(new GestaoArquivoReducaoZViewModel()),
                new GestaoArquivoEstoqueAbaViewModel(new GestaoArquivoEstoqueViewModel()));
        }
    }
}
