/*
 * Holds a recipient email address paired with one attachment; both are set by the constructor and
 * stay settable afterwards.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Email;

public class DestinatarioAnexoEmail
{
    public DestinatarioAnexoEmail(String emailDestinatario, AnexoEmail anexoEmail)
    {
        EmailDestinatario = emailDestinatario;
        AnexoEmail = anexoEmail;
    }

    public String EmailDestinatario { get; set; }
    public AnexoEmail AnexoEmail { get; set; }
}
