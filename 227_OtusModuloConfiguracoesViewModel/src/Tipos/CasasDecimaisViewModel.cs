/*
 * Holds an integer number of decimal places with a maximum, a free observation text and a warning
 * message derived from the value.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using Otus.Infraestrutura.ViewModels.Tipos;

namespace Otus.Modulo.Configuracoes.ViewModels.Tipos
{
    public class CasasDecimaisViewModel : TipoViewModelBase
    {
        public int Valor
        {
            get { return GetProperty(() => Valor); }
            // Raising the change for Mensagem here keeps a bound warning in step, since Mensagem
            // has no storage of its own.
            set { SetProperty(() => Valor, value, () => RaisePropertyChanged(() => Mensagem)); }
        }

        public string Mensagem
        {
            get
            {
                // The threshold is the literal 4, independent of Maximo: 4 gives no warning, while
                // 5 gives the message.
                if (Valor <= 4) return string.Empty;
                return "Atenção! Esse número de casas decimais é utilizado somente nas NF-e de entrada/saída do sistema. Não tem efeito no PDV nem nos aplicativos.";
            }
        }

        public string Observacao
        {
            get { return GetProperty(() => Observacao); }
            set { SetProperty(() => Observacao, value); }
        }

        public int Maximo
        {
            get { return GetProperty(() => Maximo); }
            set { SetProperty(() => Maximo, value); }
        }
        
        public InteiroDto Dto
        {
            // Builds a fresh InteiroDto on each read from the current title and value.
            get { return new InteiroDto { Titulo = Titulo, Valor = Valor }; }
        }

        public CasasDecimaisViewModel(InteiroDto dto, int maximo = 4, string observacao = "") : base(dto)
        {
            Valor = dto.Valor;
            Observacao = observacao;
            Maximo = maximo;
        }
    }
}
