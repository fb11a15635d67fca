/*
 * Wraps a RecebimentoDto together with a bindable selection flag. The constructors are private, so
 * instances come from Criar, ComRecebimentoDto and Build.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;

namespace Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao
{
    public class Recebimento : BindableBase
    {
        private Recebimento() { }

        private Recebimento(RecebimentoDto recebimentoDto)
        {
            RecebimentoDto = recebimentoDto;
        }

        public bool Selecionado
        {
            get { return GetProperty(() => Selecionado); }
            set { SetProperty(() => Selecionado, value); }
        }

        public RecebimentoDto RecebimentoDto { get; protected set; }

        /// <summary>
        /// Sets the flag, which raises a property change, and returns the same entry for chaining.
        /// </summary>
        public Recebimento Selecionar(bool valor)
        {
            Selecionado = valor;
            return this;
        }

        public static Recebimento Criar() => new Recebimento();

        public Recebimento ComRecebimentoDto(RecebimentoDto recebimentoDto)
        {
            RecebimentoDto = recebimentoDto;
            return this;
        }
        /// <summary>
        /// Carries over only RecebimentoDto, so the new entry starts with Selecionado false.
        /// </summary>
        public Recebimento Build()
        {
            return new Recebimento(RecebimentoDto);
        }
       
    }
}
