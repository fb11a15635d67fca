/*
 * Carries the login page state: an error flag and the return URL.
 */
using Nancy;
using System;

namespace CardapioService.Models
{
    public class LoginModel
    {
        public Boolean Erro { get; set; }
        public Url ReturnUrl { get; set; }
    }
}
