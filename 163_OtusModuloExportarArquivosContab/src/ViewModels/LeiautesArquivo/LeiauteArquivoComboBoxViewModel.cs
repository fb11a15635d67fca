/*
 * Builds the list of export layouts offered for selection, one view model per layout. Each is
 * initialised from its own section of ParametrosArquivoContabilidadeDto and then kept in Descricao
 * order.
 */
using MelriRa.Application.Main.Dto.Auxiliares.ArquivosContabilidade;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.ExportarArquivosContabilidade.ViewModels.LeiautesArquivo
{
    public class LeiauteArquivoComboBoxViewModel : Lista<LeiauteArquivoViewModel>
    {
        public LeiauteArquivoComboBoxViewModel(ParametrosArquivoContabilidadeDto dto)
        {
            Adicionar(new ArquivoCsvViewModel(dto.ArquivoCsv));
            Adicionar(new FortesFiscalViewModel(dto.Fortes));
            Adicionar(new QuestorContabilViewModel(dto.Questor));
            Adicionar(new EfphViewModel(dto.Efph));
            Adicionar(new DominioViewModel(dto.Dominio));
            Adicionar(new AlterdataContabilViewModel(dto.AlterdataContabil));
            Adicionar(new SiesconViewModel(dto.Siescon));
            // Selection happens after sorting, so the item selected first is the first by
            // Descricao, not the CSV layout that was added first.
            Ordenar(x => x.Descricao);
            PosicionarNoPrimeiro();
        }
    }
}
