/*
 * Boolean flag, false by default, that enables a warning when an animal or hospitalization record
 * is already being edited.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Domain.Main.Resources;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Gerais
{
    public class VerificarAnimalEdicao : Boleano
    {
        public VerificarAnimalEdicao(bool valor) : base(valor, "Avisar cadastro de animal/internação em edição") { }

        public VerificarAnimalEdicao() : base()
        {
            this.Valor = false;
        }
    }
}
