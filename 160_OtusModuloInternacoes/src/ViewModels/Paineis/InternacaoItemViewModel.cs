/*
 * Presents one hospitalization as a list item. It shows the box description and animal name,
 * computes a status colour from the prescriptions, and offers a command that hands the dto to the
 * callback supplied by the owner.
 */
using System;
using System.Linq;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.Internacoes;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace Otus.Modulo.Internacoes.ViewModels.Paineis
{
    public class InternacaoItemViewModel : BindableBase
    {
        private readonly Action<InternacaoDto> _mostrarMapaExecucao;

        public InternacaoItemViewModel(InternacaoDto internacaoDto, Action<InternacaoDto> mostrarMapaExecucao)
        {
            _mostrarMapaExecucao = mostrarMapaExecucao;

            InternacaoDto = internacaoDto;

            Box = internacaoDto.Box.Descricao;
            Animal = internacaoDto.NomeAnimal;

            // The command can always execute.
            MostrarMapaExecucaoCommand = new DelegateCommand(MostrarMapaExecucao, () => true);
        }

        public string Cor
        {
            get
            {
                // Red takes priority: any non-AUX prescription that has an unrealized execution
                // scheduled more than one minute ago.
                var existeALGAtrasado = InternacaoDto.PrescricoesMedicas.Any(x => x.FrequenciaPrescricaoMedica != FrequenciaPrescricaoMedica.AUX
                        && x.Execucoes.Any(y => (y.Realizado == false) && (y.DataHora < DateTime.Now.AddMinutes(-1))));

                if (existeALGAtrasado)
                {
                    // Tomato Vermelho
                    return "#FF6347";
                }

                // Otherwise, an unrealized non-AUX execution that is due within five minutes, or
                // overdue by less than a minute, selects one of the next two colours. For example,
                // an execution due in three minutes gives grey when there is no AUX prescription.
                var existeAlgVencido = InternacaoDto.PrescricoesMedicas.Any(x => x.FrequenciaPrescricaoMedica != FrequenciaPrescricaoMedica.AUX
                    && x.Execucoes.Any(y => (y.Realizado == false) && (y.DataHora < DateTime.Now.AddMinutes(5))));

                if (existeAlgVencido)
                {
                    // If any prescription has AUX frequency, #94896a is used instead of grey.
                    var existeAlgAux = InternacaoDto.PrescricoesMedicas.Any(x => x.FrequenciaPrescricaoMedica == FrequenciaPrescricaoMedica.AUX);

                    if (existeAlgAux == false)
                    {
                        // SlateGrey Cinza
                        return "#708090";
                    }

                    return "#94896a";
                }

                // LightSeaGreen Verde Claro
                return "#20B2AA";
            }
        }

        public string Box { get; set; }
        public string Animal { get; set; }
        public InternacaoDto InternacaoDto { get; }

        public void MostrarMapaExecucao()
        {
            _mostrarMapaExecucao.Invoke(InternacaoDto);
        }

        public ICommand MostrarMapaExecucaoCommand { get; set; }
    }
}
