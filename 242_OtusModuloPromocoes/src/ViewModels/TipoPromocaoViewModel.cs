/*
 * Base for promotion type options. Each option has a display description and writes its own
 * settings into a promotion DTO, then returns the DTO to keep.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.Promocoes;

namespace Otus.Modulo.Promocoes.ViewModels
{
    public abstract class TipoPromocaoViewModel : BindableBase
    {
        protected TipoPromocaoViewModel(string descricao)
        {
            Descricao = descricao;
        }

        public string Descricao { get; set; }

        public abstract PromocaoDto ObterDto(PromocaoDto promocaoDto);
    }
}
