/*
 * Carries the name of a reached step and an optional percentage, which defaults to 0, as progress
 * event data.
 */
using System;

namespace LordeTia.Infraestrutura.Models.GeradorDeInstalacao
{
    public class AvancouEtapaEventArgs : EventArgs
    {
        public string Etapa { get; set; }

        public double Percentual { get; set; }

        public AvancouEtapaEventArgs(string etapa, double percentual = 0)
        {
            Etapa = etapa;

            Percentual = percentual;
        }
    }
}
